/*
 * Checks that the administrator logged in through ReportsSession holds every permission named by
 * the actions in the report trees. First each area's registrator is made to run through the static
 * constructor of that area's tests. Then the report assemblies are scanned for BLControllerBase
 * subclasses, and each one's NAME constant is used to fetch its root nodes from
 * ReportNodesManager. The roots are walked down to every descendant to collect row, tree and
 * default actions, and each action's permission names are compared against the admin's
 * permissions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.PromotionalCodes;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;
using Com.Torsatra.ServiceManager.Tests.Reports.Casino;
using Com.Torsatra.ServiceManager.Tests.Reports.ClubGames;
using Com.Torsatra.ServiceManager.Tests.Reports.Contests;
using Com.Torsatra.ServiceManager.Tests.Reports.Global;
using Com.Torsatra.ServiceManager.Tests.Reports.Poker;
using Com.Torsatra.ServiceManager.Tests.Reports.Users;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports
{
    public class AdminPermissionsTests
    {
        [Fact]
        public async Task TheAdministratorHoldsEveryPermissionThatARegisteredActionNames()
        {
            // Each area's registrator runs once, in the static constructor of the area's tests; the
            // actions of the tests' own nodes are left out.
            foreach (var area in new[] { typeof(GlobalSession), typeof(ContestsSession), typeof(ClubGamesSession), typeof(UsersSession), typeof(CasinoTests), typeof(PokerSession) })
            {
                // RunClassConstructor runs a static constructor at most once, so this is harmless
                // when an area's tests have already triggered it.
                RuntimeHelpers.RunClassConstructor(area.TypeHandle);
            }

            var server = await ReportsSession.Login();
            var explorers = Types(typeof(ServerExplorer).Assembly).Concat(Types(typeof(PlayerExplorer).Assembly))
                .Where(type => type.IsSubclassOf(typeof(BLControllerBase)))
                .Select(type => (string)type.GetField("NAME").GetRawConstantValue());
            // DefaultAction may be null and is dropped. Actions defined in this test assembly are
            // filtered out so only the product's own actions are checked.
            var actions = explorers.SelectMany(ReportNodesManager.Instance.GetNodes).SelectMany(Walk)
                .SelectMany(node => node.RowActions.Concat(node.TreeActions).Concat(new[] { node.DefaultAction }.Where(action => action != null)))
                .Where(action => action.GetType().Assembly != typeof(AdminPermissionsTests).Assembly)
                .ToList();

            // With no known action present, an empty list would pass the final check with nothing
            // tested; this assertion rules that out.
            Assert.Contains(actions, action => action is OpenAffiliatePromotionalCodeAction);
            // Each missing permission name appears once in the failure, thanks to Distinct.
            Assert.Empty(actions.SelectMany(action => action.GetPermissions().Names).Distinct().Where(name => !server.Admin.Permissions.Contains(name)));
        }

        /// <summary>
        /// The types of the assembly that load under Mono, which lacks WPF.
        /// </summary>
        private static IEnumerable<Type> Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // For types that failed to load, e.Types holds null entries; only the types that
                // did load are kept.
                return e.Types.Where(type => type != null);
            }
        }

        private static IEnumerable<BLReportNode> Walk(BLReportNode node)
        {
            // Yields the node first and then every descendant, depth first.
            return new[] { node }.Concat(node.Children.SelectMany(Walk));
        }
    }
}
