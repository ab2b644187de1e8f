/*
 * Holds the search conditions of a server's poker table history and turns them into a
 * TPokerTableFilter for the request. The server constructor builds the wallet and game type
 * selectors. GetTransport creates the transport object, and InitFilter copies each condition onto
 * it before the base class adds its own part. The period is stored in the base class's
 * ReportPeriodRange and reached through DatePeriod; CreateRange supplies its default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.TablesHistory
{
    /// <summary>
    /// Filter of the poker table history of a server: the period the tables were open in, the
    /// wallets, game types, stakes, table name, attributes, tags, jackpot, a hand, a player who
    /// sat at the table and whether the table is still open. Unset values do not narrow.
    /// </summary>
    [Serializable]
    [Paging]
    [ClassVersion("1.2")]
    internal class PokerTableHistoryForServerReportFilter : BLBaseRepPeriodFilter<BLDateTimeRange>
    {
        public PokerTableHistoryForServerReportFilter(IServer server)
            : base(server)
        {
            Wallets = new WalletGroupedMultiSelector(server);
            // Game types come from the server's cached games config; each key and caption pair
            // becomes one selector item.
            var gameTypes = SessionDataCache.Instance[server].GamesConfig.PokerGameTypesDictionary;
            GameType = new ListSelector(gameTypes.Select(pair => new KeyValuePair<object, string>(pair.Key, pair.Value)), false);
        }

        /// <summary>
        /// Neither this constructor nor the parameterless one builds the selectors, so InitFilter
        /// treats a null selector as no condition and sends null.
        /// </summary>
        public PokerTableHistoryForServerReportFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        public PokerTableHistoryForServerReportFilter()
        {
        }

        [FilterCategory]
        [DisplayText("Period")]
        public BLDateTimeRange DatePeriod
        {
            // The editable period is the base class's range itself, so the base filter logic and
            // this property always see the same value.
            get => ReportPeriodRange;
            set => ReportPeriodRange = value;
        }

        [FilterCategory]
        [DisplayText("Wallets")]
        public WalletGroupedMultiSelector Wallets { get; set; }

        [FilterCategory]
        [DisplayText("Game type")]
        public ListSelector GameType { get; set; }

        /// <summary>
        /// Null for any stakes; true for the high-stakes tables only, false for the others.
        /// </summary>
        [FilterCategory]
        [DisplayText("High stakes")]
        public bool? HighStakes { get; set; }

        [FilterCategory]
        [DisplayText("Table name")]
        public string TableName { get; set; }

        [FilterCategory]
        [DisplayText("Attributes")]
        public string[] Attributes { get; set; }

        [FilterCategory]
        [DisplayText("Tags")]
        public string[] Tags { get; set; }

        [FilterCategory]
        [DisplayText("Jackpot")]
        public string JackpotName { get; set; }

        [FilterCategory]
        [DisplayText("Hand")]
        public string Hand { get; set; }

        [FilterCategory]
        [DisplayText("Nickname")]
        public string Nickname { get; set; }

        [FilterCategory]
        [DisplayText("Player login")]
        public string PlayerLogin { get; set; }

        /// <summary>
        /// Null for all tables; true for the open ones only, false for the closed ones.
        /// </summary>
        [FilterCategory]
        [DisplayText("Opened")]
        public bool? Status { get; set; }

        public override object GetTransport()
        {
            var filter = new TPokerTableFilter();
            InitFilter(filter);
            return filter;
        }

        /// <summary>
        /// Gives the base class a default range when none is set.
        /// </summary>
        protected override BLDateTimeRange CreateRange()
        {
            return BLDateTimeRange.CreateDefaultRange();
        }

        /// <summary>
        /// Callers must pass a TPokerTableFilter; the cast throws for any other filter type.
        /// </summary>
        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            var filter = (TPokerTableFilter)baseFilter;
            // Only the ids of the selected wallets are sent; a missing selector sends null.
            filter.wallets = Wallets == null ? null : TLConverter.PrepareGUIDArray(Wallets.GetSelectedIds());
            filter.gameTypes = GameType == null ? null : TLConverter.PrepareGUIDArray(GameType);
            filter.highStakes = HighStakes;
            filter.tableName = TableName.PrepareString();
            // Attributes and tags are assigned as they are, without the PrepareString step the
            // text fields get.
            filter.attributes = Attributes;
            filter.tags = Tags;
            filter.jackpotName = JackpotName.PrepareString();
            filter.hand = Hand.PrepareString();
            filter.nickname = Nickname.PrepareString();
            filter.playerLogin = PlayerLogin.PrepareString();
            // The nullable Status goes straight into opened: null, true or false, exactly as set.
            filter.opened = Status;
            // The base class fills its part of the same object last, and its return value is what
            // callers get.
            return base.InitFilter(filter);
        }

        /// <summary>
        /// Lists the filter's property names in one fixed order, the same as the declaration order
        /// above.
        /// </summary>
        public override string[] GetOrderProperties() =>
            new[]
            {
                nameof(DatePeriod), nameof(Wallets), nameof(GameType), nameof(HighStakes), nameof(TableName), nameof(Attributes),
                nameof(Tags), nameof(JackpotName), nameof(Hand), nameof(Nickname), nameof(PlayerLogin), nameof(Status)
            };
    }
}
