using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.View;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games
{
    /// <summary>
    /// Opens the editor of a new external game.
    /// </summary>
    internal class CreateExternalGameAction : ServerTreeAction
    {
        public override string GetCaption() => "Add external game";

        protected override string Permission => "Add external game";

        protected override void Execute(IServer server)
        {
            new GameSettingsWindow(CreateViewModel(server)).Show();
        }

        /// <summary>
        /// The editor of a new external game, in the first remote system.
        /// </summary>
        internal static ExternalGameSettingsViewModel CreateViewModel(IServer server)
        {
            return new ExternalGameSettingsViewModel(null, null, OperationType.Create, new SessionContext(server), new RemoteGamesRepository(server));
        }
    }
}
