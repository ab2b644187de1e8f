using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// The casino part of the session data: which parts of each game's parameters wizard may be
    /// edited; built on first use.
    /// </summary>
    public partial class BLSessionData
    {
        private IReadOnlyDictionary<string, BLGameParametersWizardConfig> casinoGameWizardConfigs;

        /// <summary>
        /// The wizard config of the named game; throws if the server sent none for it.
        /// </summary>
        public BLGameParametersWizardConfig GetCasinoGameWizardConfigs(string gameName)
        {
            return CasinoGameWizardConfigs[gameName];
        }

        /// <summary>
        /// Whether the server sent a wizard config for the named game, i.e. whether it has a wizard.
        /// </summary>
        public bool HasCasinoGameWizardConfig(string gameName)
        {
            return gameName != null && CasinoGameWizardConfigs.ContainsKey(gameName);
        }

        private IReadOnlyDictionary<string, BLGameParametersWizardConfig> CasinoGameWizardConfigs =>
            casinoGameWizardConfigs ??= (Transport.gameParametersWizardConfigs ?? new TGameParametersWizardConfig[0])
                .ToDictionary(config => config.gameName, config => new BLGameParametersWizardConfig(config));
    }
}
