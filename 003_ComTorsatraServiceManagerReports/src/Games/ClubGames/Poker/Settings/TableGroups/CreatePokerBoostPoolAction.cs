/*
 * Server tree action that starts poker table group creation in boost pool mode by calling Create
 * with true, under its own permission.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    internal class CreatePokerBoostPoolAction : ServerTreeAction
    {
        public override string GetCaption()
        {
            return "Create poker boost pool";
        }

        protected override string Permission
        {
            get { return "Create poker boost pool"; }
        }

        protected override void Execute(IServer server)
        {
            new PokerTableGroupActionLogic(server).Create(true);
        }
    }
}
