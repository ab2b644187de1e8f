using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.View;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games
{
    /// <summary>
    /// Opens the settings of the selected remote game: an external game in its own editor, a
    /// game of a remote system in the one that edits only its image and enabled flag.
    /// </summary>
    internal class EditRemoteGameAction : SingleSelectionAction
    {
        public override string GetCaption() => "Edit remote game";

        protected override string Permission => "Edit remote game";

        protected override void Execute(BLBase selectedObject)
        {
            new GameSettingsWindow(CreateViewModel((RemoteGameReport)selectedObject)).Show();
        }

        internal static GameSettingsViewModel CreateViewModel(RemoteGameReport game)
        {
            var repository = new RemoteGamesRepository(game.Server);
            var context = new SessionContext(game.Server);
            return game.IsExternal
                ? new ExternalGameSettingsViewModel(game.Guid, game.RemoteSystemId, OperationType.Edit, context, repository)
                : (GameSettingsViewModel)new RemoteGameSettingsViewModel(game.Guid, repository, context);
        }
    }
}
