using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CardCombination;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CardCombination.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SpecificCombination;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// Reads and saves contest settings on the server.
    /// </summary>
    internal class ContestSettingRepository : BaseRepository
    {
        public ContestSettingRepository(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// The setting with the id; not loaded when the server refuses.
        /// </summary>
        public async Task<CallResult<ContestSetting>> GetContestSetting(BLBaseGUID settingId)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_CONTEST_SETTING, server, new object[] { settingId.PrepareGuid() });
            return result.IsLoaded
                ? new CallResult<ContestSetting>(result.Objects.Cast<TContestSetting>().Single().Create(server))
                : CallResult<ContestSetting>.Empty;
        }

        /// <summary>
        /// The game types of the high combination contests with their combinations, by game type;
        /// none when the server refuses.
        /// </summary>
        public async Task<IReadOnlyDictionary<BLBaseGUID, HclGameTypeConfig>> GetHclGameTypeConfigs()
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_HCL_GAME_TYPE_CONFIGS, server, new object[0]);
            return result.IsLoaded
                ? result.Objects.Cast<THclGameTypeConfig>().ToDictionary(
                    config => config.gameType.GetBaseGUID(),
                    config => new HclGameTypeConfig(
                        config.gameType.GetBaseGUID(),
                        config.gameTypeName,
                        (config.combinations ?? new TEntityItem[0]).ToDictionary(item => item.guid.GetBaseGUID(), item => item.name),
                        config.showBothPocketCardsFlag))
                : new Dictionary<BLBaseGUID, HclGameTypeConfig>();
        }

        /// <summary>
        /// The game types of the specific combination missions with their combinations by group,
        /// by game type; none when the server refuses.
        /// </summary>
        public async Task<IReadOnlyDictionary<BLBaseGUID, SclGameTypeConfig>> GetSclGameTypeConfigs()
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_SCL_GAME_TYPE_CONFIGS, server, new object[0]);
            return result.IsLoaded
                ? result.Objects.Cast<TSclGameTypeConfig>().ToDictionary(
                    config => config.gameType.GetBaseGUID(),
                    config => new SclGameTypeConfig(
                        config.gameType.GetBaseGUID(),
                        config.gameTypeName,
                        (config.combinations ?? new TCombination[0])
                            .Select(combination => combination.Create())
                            .GroupBy(combination => combination.Group ?? string.Empty)
                            .ToDictionary(group => group.Key, group => (IReadOnlyList<Combination>)group.ToList())))
                : new Dictionary<BLBaseGUID, SclGameTypeConfig>();
        }

        /// <summary>
        /// The parameters of the tournament that the TLT condition formulas may read; none when the
        /// server refuses.
        /// </summary>
        public async Task<IReadOnlyList<string>> GetTltFormulaParameters()
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_TLT_FORMULA_PARAMETERS, server, new object[0]);
            return result.IsLoaded
                ? result.Objects.Cast<TTltFormulaParameter>().Select(parameter => parameter.name).ToList()
                : new List<string>();
        }

        /// <summary>
        /// Saves the setting, a new one when it has no id; the changed object is the report row of the
        /// setting as the server stored it, and a refusal gives the server's logic errors.
        /// </summary>
        public Task<AsyncCallEventArgs> SaveContestSetting(ContestSetting setting)
        {
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SAVE_CONTEST_SETTING, server, new object[] { setting.CreateTransport(server) }, typeof(ContestSettingsReport));
        }
    }
}
