using System;
using System.ComponentModel;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.TablesHistory
{
    /// <summary>
    /// One row of the poker table history: a table opened from a table group's settings (or a
    /// player's private table), with its game, stakes, seats, hands and open and close dates. The
    /// row also knows the settings it was opened from, so the settings can be opened from it.
    /// </summary>
    [ClassVersion("1.2")]
    internal class PokerTableGroupHistoryReport : BLReportBase
    {
        protected PokerTableGroupHistoryReport(TPokerTable transport, IServer server)
            : base(transport, server)
        {
            WalletId = TLConverter.GetBaseGUID(transport.moneyType);
            MoneyType = WalletId == null ? null : SessionDataCache.Instance[server].GetWalletType(WalletId).Name;
            var gameType = TLConverter.GetBaseGUID(transport.gameType);
            GameType = gameType != null && SessionDataCache.Instance[server].GamesConfig.PokerGameTypesDictionary.TryGetValue(gameType, out var gameName)
                ? gameName
                : null;
            Name = transport.name;
            Seats = transport.seats;
            // Low/high stake, then the ante after a slash when the table has one.
            var stake = transport.lowStake?.GetDecimal().ToString("0.##") + "/" + transport.highStake?.GetDecimal().ToString("0.##");
            StakeAnte = transport.ante == null ? stake : stake + " (" + transport.ante.GetDecimal().ToString("0.##") + ")";
            IsOpened = transport.opened;
            Attributes = transport.attributes == null ? null : string.Join(", ", transport.attributes);
            Hands = transport.hands;
            JackpotName = transport.jackpotName;
            StartDate = transport.startDate?.value;
            FinishDate = transport.finishDate?.value;
            PrivateTable = transport.privateTable;
            SettingsId = TLConverter.GetBaseGUID(transport.settingsId);
            IsTableSettingActive = transport.settingsActive;
        }

        protected PokerTableGroupHistoryReport()
        {
        }

        /// <summary>
        /// The wallet (currency) the table is played in.
        /// </summary>
        [Browsable(false)]
        public BLBaseGUID WalletId { get; }

        [CommonCategory]
        [DisplayText("Wallet")]
        public string MoneyType { get; }

        [CommonCategory]
        [DisplayText("Game type")]
        public string GameType { get; }

        [CommonCategory]
        [DisplayText("Table name")]
        public string Name { get; }

        [CommonCategory]
        [DisplayText("Seats")]
        public int Seats { get; }

        [CommonCategory]
        [DisplayText("Stakes (ante)")]
        public string StakeAnte { get; }

        [CommonCategory]
        [DisplayText("Opened")]
        public bool IsOpened { get; }

        [CommonCategory]
        [DisplayText("Attributes")]
        public string Attributes { get; }

        [CommonCategory]
        [DisplayText("Hands")]
        public int Hands { get; }

        [CommonCategory]
        [DisplayText("Jackpot")]
        public string JackpotName { get; }

        [CommonCategory]
        [DisplayText("Start date")]
        public DateTime? StartDate { get; }

        [CommonCategory]
        [DisplayText("Finish date")]
        public DateTime? FinishDate { get; }

        /// <summary>
        /// A table a player opened for himself; its settings are not a table group's.
        /// </summary>
        [Browsable(false)]
        public bool PrivateTable { get; }

        /// <summary>
        /// The table group settings the table was opened from.
        /// </summary>
        [Browsable(false)]
        public BLBaseGUID SettingsId { get; }

        /// <summary>
        /// Whether those settings are active (enabled) now.
        /// </summary>
        [Browsable(false)]
        public bool IsTableSettingActive { get; }

        public override string GetCaption() => "Poker table history";

        public override string[] GetOrderProperties() =>
            new[]
            {
                nameof(MoneyType), nameof(GameType), nameof(Name), nameof(Seats), nameof(StakeAnte), nameof(IsOpened),
                nameof(Attributes), nameof(Hands), nameof(JackpotName), nameof(StartDate), nameof(FinishDate)
            };
    }
}
