using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    /// <summary>
    /// Loads a game's parameters wizard, opens it in its form and sends it back on Save.
    /// </summary>
    internal class EditGameSettingsActionLogic
    {
        private readonly GameParametersWizardRepository repository;

        public EditGameSettingsActionLogic(IServer server)
        {
            this.repository = new GameParametersWizardRepository(server);
        }

        /// <summary>
        /// When the wizard fails to load, no form is shown.
        /// </summary>
        public async Task Call(string gameName)
        {
            var result = await Load(gameName);
            if (result.IsLoaded)
            {
                new GameSettingsForm(result.Value, gameName, Save).Show();
            }
        }

        internal Task<CallResult<BLGameParametersWizard>> Load(string gameName)
        {
            return this.repository.GetGameParametersWizard(gameName);
        }

        internal Task<bool> Save(string gameName, BLBaseGameParametersWizard gameParametersWizard)
        {
            return this.repository.SetGameParametersWizard(gameName, gameParametersWizard);
        }
    }
}
