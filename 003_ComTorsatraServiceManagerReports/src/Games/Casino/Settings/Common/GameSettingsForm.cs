using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Helpers;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    /// <summary>
    /// The game parameters wizard of one game: its pages show as the game's wizard config allows,
    /// and Save writes them back into the wizard and sends it.
    /// </summary>
    internal class GameSettingsForm : BaseGameSettingsForm
    {
        private readonly BLBaseGameParametersWizard gameParametersWizard;
        private readonly string gameName;
        private readonly Func<string, BLBaseGameParametersWizard, Task<bool>> save;

        /// <summary>
        /// The save delegate gets the game's name and the filled wizard and tells whether the
        /// server took it.
        /// </summary>
        public GameSettingsForm(BLBaseGameParametersWizard gameParametersWizard, string gameName,
                                Func<string, BLBaseGameParametersWizard, Task<bool>> save)
        {
            this.gameParametersWizard = gameParametersWizard;
            this.gameName = gameName;
            this.save = save;
            Text = gameName;
            // The form closes itself once the server took the wizard, not on the click.
            saveButton.DialogResult = DialogResult.None;
            saveButton.Click += SaveButton_Click;
        }

        /// <summary>
        /// The base Load handler adds the pages; they are filled after it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            GameSettingsHelper.ShowPages(this, gameParametersWizard.Server, gameName);
            GameSettingsHelper.InitGameSettingsForm(this, gameParametersWizard, gameName);
            ShowWarning = true;
            // Only the jackpot total can block saving; without jackpots it stays allowed.
            if (gameParametersWizard.Jackpots == null)
            {
                EnableSaving = true;
            }
        }

        /// <summary>
        /// async void: every failure is shown here, and editing comes back when the server refused.
        /// </summary>
        private async void SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                GameSettingsHelper.FillGameParametersWizard(this, gameParametersWizard, gameName);
                EditingEnabled = false;
                EnableSaving = false;
                if (await save(gameName, gameParametersWizard))
                {
                    Close();
                    return;
                }

                EditingEnabled = true;
                EnableSaving = true;
            }
            catch (Exception exception)
            {
                MessageHelper.ProcessError(exception);
            }
        }
    }
}
