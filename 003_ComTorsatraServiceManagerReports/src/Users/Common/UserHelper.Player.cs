using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common
{
    /// <summary>
    /// Checks on users that actions are enabled by: the player's registration; and the login
    /// rows show for a user.
    /// </summary>
    internal static partial class UserHelper
    {
        /// <summary>
        /// Whether the summary's player has completed his registration; false for no player.
        /// </summary>
        public static bool IsPlayerRegistered(BLPlayerSummaryInfo summaryInfo)
        {
            return summaryInfo?.Player != null && summaryInfo.RegistrationDate != null;
        }

        /// <summary>
        /// The login of the user; null for no user.
        /// </summary>
        public static string GetLogin(BLUser user)
        {
            return user?.Name;
        }
    }
}
