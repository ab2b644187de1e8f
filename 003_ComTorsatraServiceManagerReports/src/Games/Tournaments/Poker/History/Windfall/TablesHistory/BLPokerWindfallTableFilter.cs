/*
 * Serializable, paged filter for the windfall tables report. It adds nothing to the base poker
 * table filter except the order of its fields. Its SerializationInfo constructor hands
 * deserialization straight to the base.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Windfall.TablesHistory;

[Serializable]
[Paging]
[ClassVersion("1.2")]
internal class BLPokerWindfallTableFilter : BLBasePokerTableFilter
{
    protected BLPokerWindfallTableFilter()
    {
    }

    protected BLPokerWindfallTableFilter(IServer server) : base(server)
    {
    }

    protected BLPokerWindfallTableFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
    {
    }

    public override string[] GetOrderProperties() =>
        new[] { nameof(DatePeriod), nameof(Hand), nameof(PlayerNickname), nameof(PlayerLogin), nameof(PlayerShortId) };
}
