using System;
using Com.Torsatra.ServiceManager.Helpers;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.SuspicionSettings
{
    /// <summary>
    /// Passes the suspicion settings and the callbacks between EditSuspicionSettingsActionLogic and
    /// its form: the logic loads and saves, the form edits and is told of both.
    /// </summary>
    public class SuspicionSettingsBean
    {
        /// <summary>
        /// Saves SuspicionSettingsEditable on the server.
        /// </summary>
        public Action Save { get; set; }

        /// <summary>
        /// Whether the server has the black list, so the black list check can be edited.
        /// </summary>
        public bool IsBlackList { get; set; }

        /// <summary>
        /// Whether the server checks the payout to bet ratio, so the ratio can be edited.
        /// </summary>
        public bool SuspicionPlayerBetPayoutAllowed { get; set; }

        public WebDocPageUrl WebDocPageUrl { get; set; }

        /// <summary>
        /// The loaded settings; null until they are loaded.
        /// </summary>
        internal BLSuspicionSettingsEditable SuspicionSettingsEditable { get; set; }

        /// <summary>
        /// Called with true once the settings are loaded.
        /// </summary>
        public Action<bool> OnSuspicionSettingsLoad { get; set; }

        /// <summary>
        /// Called with whether the settings were saved.
        /// </summary>
        public Action<bool> OnSave { get; set; }
    }
}
