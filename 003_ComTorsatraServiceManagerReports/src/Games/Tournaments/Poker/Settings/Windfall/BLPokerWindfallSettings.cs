/*
 * Turns one windfall setting transport item into a list row. It resolves the status into a
 * dictionary selector and the wallet type into its currency code, and converts the money amounts
 * into decimals.
 */
using System.ComponentModel;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall
{
    /// <summary>
    /// A row of the poker windfall settings list: the setting's name, status, game, seats and
    /// buy-in (in the wallet's currency).
    /// </summary>
    internal class BLPokerWindfallSettings : BLReportBase
    {
        public BLPokerWindfallSettings(TPokerWindfallSettings transport, IServer server)
            : base(transport, server)
        {
            Name = transport.name;
            // The status id is resolved against the tournament setting status dictionary.
            Status = TLConverter.GetTypesSelector("DYID_TOURNAMENT_SETTING_STATUS", server, transport.status);
            Game = transport.gameName;
            Seats = transport.seats;
            var walletType = TLConverter.GetBaseGUID(transport.walletType);
            // Without a wallet type the currency stays null; otherwise the code comes from the
            // server's cached session data.
            CurrencyCode = walletType == null ? null : SessionDataCache.Instance[server].GetWalletCurrencyCode(walletType);
            // A missing buy-in or fee shows as 0.
            BuyIn = transport.buyIn?.GetDecimal() ?? 0m;
            Fee = transport.fee?.GetDecimal() ?? 0m;
        }

        protected BLPokerWindfallSettings()
        {
        }

        [DisplayName("Name")]
        public string Name { get; protected set; }

        [DisplayName("Status")]
        public TypesSelector Status { get; protected set; }

        [DisplayName("Game")]
        public string Game { get; protected set; }

        [DisplayName("Seats")]
        public int Seats { get; protected set; }

        [DisplayName("Currency")]
        public string CurrencyCode { get; protected set; }

        [DisplayName("Buy-in")]
        public decimal BuyIn { get; protected set; }

        [DisplayName("Fee")]
        public decimal Fee { get; protected set; }

        public override string GetCaption()
        {
            return "Poker windfall settings";
        }

        /// <summary>
        /// Lists all seven properties, in the order they are declared below the constructor.
        /// </summary>
        public override string[] GetOrderProperties()
        {
            return new[] { nameof(Name), nameof(Status), nameof(Game), nameof(Seats), nameof(CurrencyCode), nameof(BuyIn), nameof(Fee) };
        }
    }
}
