/*
 * Mutable form of the suspicion settings used by the edit dialog. The transport constructor reads
 * maxRatio and the black-list flag, the form edits the two properties, and CreateTransport builds
 * a new TSuspicionSettings from them for saving.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.SuspicionSettings
{
    class BLSuspicionSettingsEditable : ITransportable<TSuspicionSettings>
    {
        protected BLSuspicionSettingsEditable(TSuspicionSettings transport, IServer server)
        {
            MaxRatio = TLConverter.GetDecimal(transport.maxRatio);
            CheckUserPresInBlackList = transport.checkUserInBlackList;
        }

        protected BLSuspicionSettingsEditable()
        {
        }

        public decimal MaxRatio { get; set; }
        public bool CheckUserPresInBlackList { get; set; }

        /// <summary>
        /// CheckUserPresInBlackList maps back to the transport's checkUserInBlackList field, and
        /// MaxRatio is converted with TLConverter.PrepareDecimal for the transport.
        /// </summary>
        public TSuspicionSettings CreateTransport() => new TSuspicionSettings()
        {
            checkUserInBlackList = CheckUserPresInBlackList,
            maxRatio = TLConverter.PrepareDecimal(MaxRatio),
        };
    }
}
