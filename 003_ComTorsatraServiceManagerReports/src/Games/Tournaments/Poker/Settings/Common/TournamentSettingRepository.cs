using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common
{
    /// <summary>
    /// Reads and stores the poker tournament and Sit'n'Go settings of a server.
    /// </summary>
    internal class TournamentSettingRepository : BaseRepository
    {
        public TournamentSettingRepository(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// The setting with the id; not loaded when the server has none.
        /// </summary>
        public async Task<CallResult<BLTournamentSetting>> Get(BLBaseGUID settingId)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_TOURNAMENT_SETTING, server, new object[] { settingId }, typeof(BLTournamentSetting));
            return result.IsLoaded && result.Objects.Any()
                ? new CallResult<BLTournamentSetting>((BLTournamentSetting)result.Objects.Single())
                : CallResult<BLTournamentSetting>.Empty;
        }

        /// <summary>
        /// Stores a new or changed setting; true when the server took it.
        /// </summary>
        public async Task<bool> Save(BLTournamentSetting setting)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SAVE_TOURNAMENT_SETTING, server, new object[] { setting.CreateTransport() });
            if (result.IsLoaded && result.ChangedObjects.FirstOrDefault() is TransportLayer.TTournamentSetting stored)
            {
                setting.Guid = stored.guid.GetBaseGUID();
            }

            return result.IsLoaded;
        }
    }
}
