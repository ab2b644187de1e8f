using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules
{
    /// <summary>
    /// Loads access rules from the server's dictionary service.
    /// </summary>
    public class AccessRuleRepository : BaseRepository
    {
        public AccessRuleRepository(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// The rules of the user type that apply to any of the access areas.
        /// </summary>
        public Task<DictionaryServiceResult<BLAccessRuleItem>> LoadRules(BLBaseGUID userType, IReadOnlyList<BLBaseGUID> accessAreas)
        {
            return DictionarySimplifiedServiceCall.AsyncCallTask<BLAccessRuleItem>(DictionaryServiceMethodIdCM.GET_ACCESS_RULES, server,
                TLConverter.PrepareGuid(userType), TLConverter.PrepareGUIDArray(accessAreas));
        }

        /// <summary>
        /// The rules with the ids.
        /// </summary>
        public Task<DictionaryServiceResult<BLAccessRuleItem>> LoadRules(IReadOnlyList<BLBaseGUID> accessRuleIds)
        {
            return DictionarySimplifiedServiceCall.AsyncCallTask<BLAccessRuleItem>(DictionaryServiceMethodIdCM.GET_ACCESS_RULES, server,
                null, null, TLConverter.PrepareGUIDArray(accessRuleIds));
        }
    }
}
