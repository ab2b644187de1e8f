/*
 * Loads and saves the shared game configuration through asynchronous service calls on the server
 * held by the base repository. Reading decodes the reply through the transport converter into a
 * CommonGameConfig, and writing encodes one with the same converter before sending it.
 */
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts
{
    internal class TimeoutsSettingsRepository : BaseRepository
    {
        public TimeoutsSettingsRepository(IServer server)
            : base(server)
        {
        }

        public async Task<CallResult<CommonGameConfig>> GetPokerTimeoutSettings()
        {
            var call = await SimplifiedServiceCall.AsyncCallTask(
              MethodIdCM.GET_COMMON_GAME_CONFIG,
              server,
              typeof(CommonGameConfigTransportConverter)
            );

            // Single throws unless the loaded reply holds exactly one converted object; an
            // unloaded call yields the Empty result instead.
            return call.IsLoaded
              ? new CallResult<CommonGameConfig>(
                call.Objects.Cast<CommonGameConfigTransportConverter>().Single().CommonGameConfig
              )
              : CallResult<CommonGameConfig>.Empty;
        }

        public async Task<AsyncCallEventArgs> SetPokerTimeoutSettings(CommonGameConfig settings)
        {
            var transport = CommonGameConfigTransportConverter.CovertToTransport(settings);

            // The raw call event arguments are returned unchanged, so checking whether the save
            // succeeded is left to the caller.
            return await SimplifiedServiceCall.AsyncCallTask(
              MethodIdCM.SET_COMMON_GAME_CONFIG,
              server,
              new object[]
              {
                    transport
              },
              typeof(BLPokerTimeoutsSettings)
            );
        }
    }
}
