/*
 * Loads and saves a game's parameters wizard by calling the server with the game's name. Loading
 * wraps the returned transport object into a business wizard bound to the same server. Saving
 * sends the wizard's transport form. A call the server did not load gives an empty result on load
 * and false on save.
 */
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    /// <summary>
    /// Loads and saves a game's parameters wizard (game math, autocontrol, comfortable play and
    /// jackpots), keyed by the game's name.
    /// </summary>
    internal class GameParametersWizardRepository : BaseRepository
    {
        public GameParametersWizardRepository(IServer server)
            : base(server)
        {
        }

        public async Task<CallResult<BLGameParametersWizard>> GetGameParametersWizard(string gameName)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_GAME_PARAMETERS_WIZARD, server, new object[] { gameName });
            if (!result.IsLoaded)
            {
                return CallResult<BLGameParametersWizard>.Empty;
            }

            // Single throws unless a loaded call carries exactly one TGameParametersWizard.
            return new CallResult<BLGameParametersWizard>(new BLGameParametersWizard(result.Objects.Cast<TGameParametersWizard>().Single(), server));
        }

        /// <summary>
        /// True when the server took the wizard.
        /// </summary>
        public async Task<bool> SetGameParametersWizard(string gameName, BLBaseGameParametersWizard wizard)
        {
            // The arguments go as the game's name, the same key the load uses, and then the
            // wizard's transport, which is built from the wizard on each call.
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_GAME_PARAMETERS_WIZARD, server, new object[] { gameName, wizard.CreateTransport() });
            return result.IsLoaded;
        }
    }
}
