using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance
{
    /// <summary>
    /// Reads and writes the game clients' appearance on the server.
    /// </summary>
    internal class GameClientsAppearanceRepository : BaseRepository
    {
        public GameClientsAppearanceRepository(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// Empty when the call does not load.
        /// </summary>
        public async Task<CallResult<BLGameClientsAppearance>> GetGameClientsAppearance()
        {
            var call = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_GAME_CLIENTS_APPEARANCE, server, typeof(BLGameClientsAppearance));
            return call.IsLoaded
                ? new CallResult<BLGameClientsAppearance>(call.Objects.Cast<BLGameClientsAppearance>().Single())
                : CallResult<BLGameClientsAppearance>.Empty;
        }

        /// <summary>
        /// Sends the edited sections; the result carries the server's logic errors.
        /// </summary>
        public Task<AsyncCallEventArgs> SetGameClientsAppearance(BLGameClientsAppearance appearance)
        {
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_GAME_CLIENTS_APPEARANCE, server, new object[] { appearance.CreateTransport() });
        }
    }
}
