using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.SummaryInfo;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common
{
    /// <summary>
    /// Checks on users that actions are enabled by.
    /// </summary>
    internal static partial class UserHelper
    {
        /// <summary>
        /// Whether the player's status is the server's enabled one; false for no player.
        /// </summary>
        public static bool IsPlayerEnabled(BLPlayer player)
        {
            return player != null && Equals(player.StatusId, SessionDataCache.Instance[player.Server].Constants.UserStatuses.Enabled);
        }

        /// <summary>
        /// Whether the affiliate's status is the server's enabled one; false for no affiliate.
        /// </summary>
        public static bool IsAffiliateEnabled(BLWebmasterSummaryInfo affiliate)
        {
            return affiliate?.Webmaster != null
                && Equals(affiliate.Webmaster.StatusId, SessionDataCache.Instance[affiliate.Server].Constants.UserStatuses.Enabled);
        }
    }
}
