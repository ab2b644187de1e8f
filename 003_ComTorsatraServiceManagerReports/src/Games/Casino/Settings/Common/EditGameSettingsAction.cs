using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    /// <summary>
    /// Opens the game parameters wizard (game math, autocontrol and jackpot shares) of the selected
    /// game; enabled only for games the server sent a wizard config for.
    /// </summary>
    internal class EditGameSettingsAction : SingleSelectionAction
    {
        public override string GetCaption() => "Edit game settings";

        protected override string Permission => "Edit game settings";

        protected override bool CheckState(BLBase selectedObject)
        {
            var game = (RemoteGameReport)selectedObject;
            return SessionDataCache.Instance[game.Server].HasCasinoGameWizardConfig(game.GameName);
        }

        /// <summary>
        /// async void: every failure is shown here.
        /// </summary>
        protected override async void Execute(BLBase selectedObject)
        {
            try
            {
                var game = (RemoteGameReport)selectedObject;
                await new EditGameSettingsActionLogic(game.Server).Call(game.GameName);
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }
    }
}
