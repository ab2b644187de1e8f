/*
 * Read-only business object for a server's suspicion settings, built from a TSuspicionSettings
 * transport. The protected transport constructor copies the black-list check flag and converts
 * maxRatio to decimal with TLConverter.GetDecimal, while the parameterless constructor leaves both
 * at their defaults, false and 0. GetCaption and GetOrderProperties supply the report title and
 * the property order to BLReportBase.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.SuspicionSettings
{
    [ClassVersion("1.3")]
    class BLSuspicionSettings : BLReportBase
    {
        #region Public properties

        /// <summary>
        /// The property is get-only, so it can be set only in a constructor; its Feature attribute
        /// carries the same key the edit action checks for its black-list option.
        /// </summary>
        [CommonCategory]
        [DisplayText("")]
        [Feature(FeatureKeys.BLACK_LIST)]
        public bool CheckUserInBlackList { get; }

        [CommonCategory]
        [DisplayText("")]
        [Feature(FeatureKeys.SUSPICION_PLAYER_BETPAYOUT)]
        public decimal MaxRatio { get; }

        #endregion

        #region Methods

        protected BLSuspicionSettings(TSuspicionSettings transport, IServer server) : base(transport, server)
        {
            CheckUserInBlackList = transport.checkUserInBlackList;
            MaxRatio = TLConverter.GetDecimal(transport.maxRatio);
        }

        protected BLSuspicionSettings()
        {
        }

        #endregion

        #region Overridden methods of BLReportBase

        public override string GetCaption()
        {
            return "Suspicion Settings";
        }

        /// <summary>
        /// Using nameof keeps this ordering in step with the property names if they are renamed.
        /// </summary>
        public override string[] GetOrderProperties()
        {
            return new[] { nameof(CheckUserInBlackList), nameof(MaxRatio) };
        }

        #endregion

    }
}
