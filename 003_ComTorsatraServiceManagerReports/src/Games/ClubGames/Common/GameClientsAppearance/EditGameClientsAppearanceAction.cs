using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance
{
    /// <summary>
    /// Tree action that opens the game clients appearance editor of the server.
    /// </summary>
    internal class EditGameClientsAppearanceAction : ServerTreeAction
    {
        public override string GetCaption()
        {
            return "Game clients appearance";
        }

        protected override string Permission
        {
            get { return "Edit game clients appearance"; }
        }

        protected override void Execute(IServer server)
        {
            new GameClientsAppearanceActionLogic(server).Open();
        }
    }
}
