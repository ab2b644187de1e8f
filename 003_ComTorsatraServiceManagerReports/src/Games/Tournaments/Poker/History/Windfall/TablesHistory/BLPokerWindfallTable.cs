/*
 * Row type for windfall tournament tables. It reuses the base poker tournament table, which is
 * built from a transport object and a server. It adds a Windfall column that simply shows the
 * inherited Caption, and it sets the report title and the property order.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Windfall.TablesHistory;

[ClassVersion("1.0")]
internal class BLPokerWindfallTable : BLBasePokerTournamentTable
{
    protected BLPokerWindfallTable(TPokerTournamentTable transport, IServer server) : base(transport, server)
    {
    }

    protected BLPokerWindfallTable()
    {
    }

    [CommonCategory]
    [DisplayText("Windfall")]
    public string WindfallName => Caption;

    public override string GetCaption() => "Windfall Tables";

    /// <summary>
    /// Uses nameof so that renaming a property keeps this list compiling. Hands, StartDate and
    /// FinishDate are inherited from BLBasePokerTournamentTable.
    /// </summary>
    public override string[] GetOrderProperties() =>
        new[] { nameof(WindfallName), nameof(Hands), nameof(StartDate), nameof(FinishDate) };
}
