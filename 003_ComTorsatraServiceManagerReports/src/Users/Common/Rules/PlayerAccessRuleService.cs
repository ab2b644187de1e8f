/*
 * Loads a single access area's rules for the player user type, through an access rule repository
 * built on the same server.
 */
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules
{
    /// <summary>
    /// Loads the players' access rules of one access area.
    /// </summary>
    public class PlayerAccessRuleService
    {
        private readonly IServer server;
        private readonly AccessRuleRepository repository;

        public PlayerAccessRuleService(IServer server)
        {
            this.server = server;
            repository = new AccessRuleRepository(server);
        }

        public Task<DictionaryServiceResult<BLAccessRuleItem>> LoadAccessRules(BLBaseGUID accessArea)
        {
            // The player user type comes from this server's cached session constants, and the area
            // is wrapped in a one-item array because the repository takes many areas.
            return repository.LoadRules(SessionDataCache.Instance[server].Constants.UserTypes.Player, new[] { accessArea });
        }
    }
}
