using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common
{
    internal static partial class UserHelper
    {
        /// <summary>
        /// The initiator's login; "System" for a change the system made (no initiator or no name).
        /// </summary>
        public static string GetLoginOrSystem(BLInitiator initiator)
        {
            return string.IsNullOrEmpty(initiator?.Name) ? "System" : initiator.Name;
        }
    }
}
