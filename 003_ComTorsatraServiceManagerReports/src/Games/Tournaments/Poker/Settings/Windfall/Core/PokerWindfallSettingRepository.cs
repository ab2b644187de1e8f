using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core
{
    /// <summary>
    /// Reads and stores the poker windfall settings of a server.
    /// </summary>
    internal class PokerWindfallSettingRepository : BaseRepository
    {
        public PokerWindfallSettingRepository(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// The setting with the id, with its status; not loaded when the server has none.
        /// </summary>
        public async Task<CallResult<PokerWindfallSettingTransportConverter>> Get(BLBaseGUID settingId)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_POKER_WINDFALL_SETTINGS, server,
                new object[] { settingId.GetGuid() }, typeof(PokerWindfallSettingTransportConverter));
            return result.IsLoaded && result.Objects.Any()
                ? new CallResult<PokerWindfallSettingTransportConverter>((PokerWindfallSettingTransportConverter)result.Objects.Single())
                : CallResult<PokerWindfallSettingTransportConverter>.Empty;
        }

        /// <summary>
        /// Stores a new or changed setting (a new one gets its id); true when the server took it.
        /// </summary>
        public async Task<bool> Save(PokerWindfallSetting setting)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SAVE_POKER_WINDFALL_SETTINGS, server,
                new object[] { PokerWindfallSettingTransportConverter.ConvertToTransport(setting) });
            if (result.IsLoaded && result.ChangedObjects.FirstOrDefault() is TPokerWindfallSettings stored)
            {
                setting.Id = stored.guid.GetBaseGUID();
            }

            return result.IsLoaded;
        }
    }
}
