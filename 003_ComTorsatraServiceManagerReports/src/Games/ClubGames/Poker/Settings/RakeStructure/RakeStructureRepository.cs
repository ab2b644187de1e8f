/*
 * Wraps the server calls for rake structures: listing all structures as entity items, loading one
 * full structure, and creating or updating one. Reads turn a call that did not load into an empty
 * result. Create and update return the raw AsyncCallEventArgs for the caller to inspect. Outgoing
 * structures go through RakeStructureTransportConverter before they are sent.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure.Transport;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure
{
    internal class RakeStructureRepository : BaseRepository
    {
        public RakeStructureRepository (IServer server) : base(server)
        {
        }

        public async Task<ListCallResult<BLEntityItem>> GetRakeStructureItems()
        {
            DictionaryServiceResult<BLEntityItem> callResult = await DictionarySimplifiedServiceCall.AsyncCallTask(DictionaryServiceMethodIdCM.GET_RAKE_STRUCTURE_ITEMS,
                server, new BLEntityItemArgs());

            // A call that did not load yields the shared empty list, not an exception.
            return callResult.IsLoaded
                ? new ListCallResult<BLEntityItem>(callResult.Objects)
                : ListCallResult<BLEntityItem>.EmptyList;
        }

        public async Task<CallResult<BLRakeStructure>> GetRakeStructure(BLBaseGUID rakeStructureId)
        {
            // The result type is RakeStructureTransportConverter, so the loaded object carries the
            // converted BLRakeStructure in its Value.
            var callResult = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_RAKE_STRUCTURE, server,
                new object[] { rakeStructureId }, typeof(RakeStructureTransportConverter));

            // Only the first returned object is used.
            return callResult.IsLoaded
                ? new CallResult<BLRakeStructure>(callResult.Objects.Cast<RakeStructureTransportConverter>().First().Value)
                : CallResult<BLRakeStructure>.Empty;
        }

        public Task<AsyncCallEventArgs> CreateRakeStructure(BLRakeStructure rakeStructure)
        {
            var transport = RakeStructureTransportConverter.ConvertToTransport(rakeStructure);
            // Results are requested as BLRakeStructureListItem, which is the type
            // RakeStructureActionLogic reads from ChangedObjects after a save.
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.CREATE_RAKE_STRUCTURE, server,
                new object[] { transport }, typeof(BLRakeStructureListItem));
        }

        public Task<AsyncCallEventArgs> UpdateRakeStructure(BLRakeStructure rakeStructure)
        {
            var transport = RakeStructureTransportConverter.ConvertToTransport(rakeStructure);
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.UPDATE_RAKE_STRUCTURE, server,
                new object[] { transport }, typeof(BLRakeStructureListItem));
        }
    }
}
