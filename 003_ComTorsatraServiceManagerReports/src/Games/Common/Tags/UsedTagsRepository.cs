using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags
{
    /// <summary>
    /// The tags given to tables so far, offered when tagging another one.
    /// </summary>
    internal class UsedTagsRepository : BaseRepository
    {
        public UsedTagsRepository(IServer server) : base(server)
        {
        }

        /// <summary>
        /// The tags in use; not loaded when the call fails.
        /// </summary>
        public async Task<CallResult<IReadOnlyList<string>>> GetUsedTags()
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_USED_TAGS, server, new object[0]);
            return result.IsLoaded
                ? new CallResult<IReadOnlyList<string>>(result.Objects.Cast<string>().ToList())
                : CallResult<IReadOnlyList<string>>.Empty;
        }
    }
}
