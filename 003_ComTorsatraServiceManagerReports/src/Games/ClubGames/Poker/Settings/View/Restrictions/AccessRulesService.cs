/*
 * Loads access rules through an AccessRuleRepository created for the given server. One overload
 * asks for the rules of the user type and access area types fixed at construction. The other asks
 * for specific rules by ID. Both return the repository's DictionaryServiceResult as is.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Restrictions;

internal class AccessRulesService
{
    private readonly AccessRuleRepository accessRulesRepository;
    private readonly BLBaseGUID[] accessAreasTypes;
    private readonly BLBaseGUID userType;

    public AccessRulesService(IServer server, BLBaseGUID userType, BLBaseGUID[] accessAreasTypes)
    {
        this.userType = userType;
        this.accessAreasTypes = accessAreasTypes;
        accessRulesRepository = new AccessRuleRepository(server);
    }
    
    public async Task<DictionaryServiceResult<BLAccessRuleItem>> LoadAccessRules()
    {
        return await accessRulesRepository.LoadRules(userType, accessAreasTypes);
    }
    
    public async Task<DictionaryServiceResult<BLAccessRuleItem>> LoadAccessRules(IReadOnlyList<BLBaseGUID> accessRuleIds)
    {
        return await accessRulesRepository.LoadRules(accessRuleIds);
    }
}
