/*
 * Turns a remote game settings transport into a read-only grid row. It resolves the remote
 * system's name and the wallet's currency through the server's session data cache. The attributes
 * set each column's caption and category, and GetOrderProperties fixes the column order. The
 * parameterless constructor and [Serializable] let the row be built without a transport.
 */
using System;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games
{
    /// <summary>
    /// A row of the remote games list: a game of a remote system (aggregator), or an external
    /// game added by hand, with its system, currency and whether it is enabled.
    /// </summary>
    [ClassVersion("1.0")]
    [Serializable]
    internal class RemoteGameReport : BLReportBase
    {
        protected RemoteGameReport()
        {
        }

        protected RemoteGameReport(TRemoteGameSettings transport, IServer server)
            : base(transport, server)
        {
            // The cache is looked up per server, so the names and currencies come from the server
            // the row was loaded from.
            var sessionData = SessionDataCache.Instance[server];
            GameName = transport.gameName;
            RemoteSystemId = transport.remoteSystem.GetBaseGUID();
            // When no configured remote system has this id, the name is left null and the column
            // is empty.
            RemoteSystem = sessionData.RemoteSystemsConfig.RemoteSystems
                .FirstOrDefault(item => Equals(item.RemoteSystemId, RemoteSystemId))?.RemoteSystemName;
            ExternalGameId = transport.externalGameId;
            // A game without a wallet gets a null currency instead of a cache lookup.
            CurrencyCode = transport.wallet == null ? null : sessionData.GetWalletCurrencyCode(transport.wallet.GetBaseGUID());
            Enabled = transport.enable;
        }

        [CommonCategory]
        [DisplayText("Game")]
        public string GameName { get; }

        [CommonCategory]
        [DisplayText("Remote system")]
        public string RemoteSystem { get; }

        /// <summary>
        /// Hidden from the grid but kept, so code can match the row to its remote system by id.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public BLBaseGUID RemoteSystemId { get; }

        /// <summary>
        /// Set for external games only.
        /// </summary>
        [CommonCategory]
        [DisplayText("External game id")]
        public string ExternalGameId { get; }

        [CommonCategory]
        [DisplayText("Currency")]
        public string CurrencyCode { get; }

        [CommonCategory]
        [DisplayText("Enabled")]
        public bool Enabled { get; }

        /// <summary>
        /// Any non-empty external id marks the game as external, while null or "" marks it as a
        /// remote system's own game.
        /// </summary>
        public bool IsExternal => !string.IsNullOrEmpty(ExternalGameId);

        public override string GetCaption()
        {
            return "Remote game";
        }

        public override string[] GetOrderProperties()
        {
            // These strings must match the property names exactly. RemoteSystemId and IsExternal
            // are left out, so they get no set place in the order.
            return new[] { "GameName", "RemoteSystem", "ExternalGameId", "CurrencyCode", "Enabled" };
        }
    }
}
