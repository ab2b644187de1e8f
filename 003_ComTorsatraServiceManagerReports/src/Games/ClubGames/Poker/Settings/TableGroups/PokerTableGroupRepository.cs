using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    /// <summary>
    /// The server calls for poker table groups and boost pools: load one, create or update it, and
    /// change the tags of several.
    /// </summary>
    internal class PokerTableGroupRepository : BaseRepository
    {
        public PokerTableGroupRepository(IServer server) : base(server)
        {
        }

        /// <summary>
        /// The table group with the id; not loaded when the call fails.
        /// </summary>
        public async Task<CallResult<PokerTableGroupSetting>> GetTableGroup(BLBaseGUID id)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_POKER_TABLE_GROUP, server,
                new object[] { id }, typeof(PokerTableGroupTransportConverter));
            return result.IsLoaded
                ? new CallResult<PokerTableGroupSetting>(result.Objects.Cast<PokerTableGroupTransportConverter>().First().PokerTableGroupSetting)
                : CallResult<PokerTableGroupSetting>.Empty;
        }

        /// <summary>
        /// Creates the table group (a setting without an id) or updates the kept one; the changed
        /// object is its list row (a boost pool's or a table's).
        /// </summary>
        public Task<AsyncCallEventArgs> SaveTableGroup(PokerTableGroupSetting setting, bool isBoost)
        {
            var constants = SessionDataCache.Instance[server].Constants;
            var transport = PokerTableGroupTransportConverter.CreateTransport(setting, constants.PokerTableAttributes, constants.SharedTypes, server);
            var methodId = setting.Id == null ? MethodIdCM.CREATE_POKER_TABLE_GROUP : MethodIdCM.UPDATE_POKER_TABLE_GROUP;
            return SimplifiedServiceCall.AsyncCallTask(methodId, server, new object[] { transport },
                isBoost ? typeof(PokerBoostPoolsReport) : typeof(PokerTableReport));
        }

        /// <summary>
        /// Adds and removes tags of the table groups with the ids, keeping their other tags.
        /// </summary>
        public Task<AsyncCallEventArgs> ChangeTags(IEnumerable<BLBaseGUID> ids, IEnumerable<string> addedTags, IEnumerable<string> removedTags)
        {
            var args = new TSetPokerTableGroupTagsArgs
            {
                ids = ids.PrepareGuidArray(),
                addedTags = addedTags.ToArray(),
                removedTags = removedTags.ToArray()
            };
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_POKER_TABLE_GROUP_TAGS, server, new object[] { args }, typeof(PokerTableReport));
        }
    }
}
