/*
 * Holds the values of a poker tournament tables history filter and turns them into the transport
 * filter sent to the server. The period is the base class's report range under a filter name, and
 * GetTransport copies the remaining fields before the base class fills its own part.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common
{
    /// <summary>
    /// Filter of a poker tournament tables history: the period the tables were opened in, a hand,
    /// and a player who sat at the table by nickname, login or short ID. Unset values do not
    /// narrow.
    /// </summary>
    [Serializable]
    internal abstract class BLBasePokerTableFilter : BLBaseRepPeriodFilter<BLDateTimeRange>
    {
        protected BLBasePokerTableFilter()
        {
        }

        protected BLBasePokerTableFilter(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// Deserialization constructor for the [Serializable] type; the base class restores its
        /// state.
        /// </summary>
        protected BLBasePokerTableFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        [FilterCategory]
        [DisplayText("Period")]
        public BLDateTimeRange DatePeriod
        {
            // Reads and writes the base class's range, so the period and the report range are
            // always the same value.
            get => ReportPeriodRange;
            set => ReportPeriodRange = value;
        }

        [FilterCategory]
        [DisplayText("Hand")]
        public string Hand { get; set; }

        [FilterCategory]
        [DisplayText("Nickname")]
        public string PlayerNickname { get; set; }

        [FilterCategory]
        [DisplayText("Player login")]
        public string PlayerLogin { get; set; }

        [FilterCategory]
        [DisplayText("Short ID")]
        [Feature(FeatureKeys.SHORT_ID)]
        public int? PlayerShortId { get; set; }

        public override object GetTransport()
        {
            // The strings pass through PrepareString; the short ID is passed as it is, and null is
            // sent when it is unset.
            var filter = new TPokerTournamentTableFilter
            {
                hand = Hand.PrepareString(),
                playerNickname = PlayerNickname.PrepareString(),
                playerLogin = PlayerLogin.PrepareString(),
                playerShortId = PlayerShortId
            };
            // Filled after the fields above, on the same transport object.
            InitFilter(filter);
            return filter;
        }

        protected override BLDateTimeRange CreateRange()
        {
            // The period a new filter starts with.
            return BLDateTimeRange.CreateDefaultRange();
        }
    }
}
