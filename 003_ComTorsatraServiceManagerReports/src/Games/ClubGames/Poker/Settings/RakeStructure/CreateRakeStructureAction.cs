/*
 * Tree action that opens an empty rake structure window for a new structure, behind the "Create
 * poker rake structure" permission, and passes the work to RakeStructureActionLogic.Create on the
 * given server.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure
{
    internal class CreateRakeStructureAction : ServerTreeAction
    {
        public override string GetCaption()
        {
            return "Create poker rake structure";
        }

        protected override string Permission
        {
            get { return "Create poker rake structure"; }
        }

        protected override void Execute(IServer server)
        {
            new RakeStructureActionLogic(server).Create();
        }
    }
}
