using System;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;

namespace Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink
{
    /// <summary>
    /// A user shown by login; for a player it is a link that opens the player explorer for him,
    /// for a user of another type only his login.
    /// </summary>
    [Serializable]
    public class UserExplorerLink : ExplorerLink
    {
        public UserExplorerLink(BLUser user, bool isPlayer)
            : base(user?.Guid, user?.Name, isPlayer)
        {
        }
    }
}
