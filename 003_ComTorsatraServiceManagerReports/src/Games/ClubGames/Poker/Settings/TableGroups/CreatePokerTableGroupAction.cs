/*
 * Server tree action that starts creation of an ordinary poker table group by calling Create with
 * false, under its own permission.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    internal class CreatePokerTableGroupAction : ServerTreeAction
    {
        public override string GetCaption()
        {
            return "Create poker table";
        }

        protected override string Permission
        {
            get { return "Create poker table"; }
        }

        protected override void Execute(IServer server)
        {
            new PokerTableGroupActionLogic(server).Create(false);
        }
    }
}
