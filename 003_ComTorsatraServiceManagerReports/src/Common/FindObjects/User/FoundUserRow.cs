using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.User
{
    /// <summary>
    /// A user found by the user search.
    /// </summary>
    public class FoundUserRow
    {
        public FoundUserRow(BLUser user)
        {
            User = user;
        }

        public BLUser User { get; }
    }
}
