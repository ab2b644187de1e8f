/*
 * Reads and writes one player's personal data through asynchronous service calls on the given
 * server, converting between transport and PlayerPersonal.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo
{
    using System.Linq;
    using System.Threading.Tasks;
    using BizLogic;
    using CommManagers;
    using Com.Torsatra.ServiceManager.Reports.Reports.Common;
    using TransportLayer;

    /// <summary>
    /// Loads and saves a player's personal data.
    /// </summary>
    internal class PlayerPersonalRepository : BaseRepository
    {
        public PlayerPersonalRepository(IServer server) : base(server)
        {
        }

        public async Task<CallResult<PlayerPersonal>> Get(BLBaseGUID playerId)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_PLAYER_PERSONAL, server, new object[] { playerId });
            // On success the reply must hold exactly one TPlayerPersonal, or Single throws; a
            // failed call gives CallResult.Empty instead.
            return result.IsLoaded
                ? new CallResult<PlayerPersonal>(new PlayerPersonal(result.Objects.Cast<TPlayerPersonal>().Single()))
                : CallResult<PlayerPersonal>.Empty;
        }

        /// <summary>
        /// Whether the player's data was saved.
        /// </summary>
        public async Task<bool> Set(PlayerPersonal player)
        {
            // The player is converted to its transport here, so the save sends the values held at
            // call time.
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_PLAYER_PERSONAL, server, new object[] { player.CreateTransport() });
            return result.IsLoaded;
        }
    }
}
