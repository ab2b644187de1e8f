using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    /// <summary>
    /// Row of the poker table list: the settings of one table group.
    /// </summary>
    [ClassVersion("1.2")]
    internal class PokerTableReport : PokerBoostPoolsReport
    {
        protected PokerTableReport(TPokerTableGroupListItem transport, IServer server)
            : base(transport, server)
        {
        }

        protected PokerTableReport()
        {
        }

        public override string GetCaption() => "Poker table";
    }
}
