/*
 * Checks the promotional code list, reached both from the server explorer's cashier node and from
 * the affiliate explorer, on the common GlobalSession server. It covers filtering by name, listing
 * only one affiliate's codes, and the column order there. It also checks that the activate and
 * deactivate actions are enabled only for the opposite state and reload the list. Rows are looked
 * up by name through Code after every reload, because the selection is set from the rows the
 * explorer currently holds.
 */
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.PromotionalCodes;
using Com.Torsatra.ServiceManager.ReportsBase;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Global
{
    public class PromoCodesTests
    {
        /// <summary>
        /// Single throws unless exactly one row has this exact name, so a duplicated or missing
        /// code fails the caller at once.
        /// </summary>
        private static BLPromoCodeListItem Code(BLControllerBase explorer, string name)
        {
            return explorer.Rows.Cast<BLPromoCodeListItem>().Single(row => row.Name == name);
        }

        [Fact]
        public async Task PromoCodeListFiltersByNameAndTheAffiliateExplorerShowsOnlyItsAffiliatesCodes()
        {
            var server = await GlobalSession.Login();
            var explorer = await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Cashier", "Promotional codes"));
            Assert.Contains(explorer.Rows, row => ((BLPromoCodeListItem)row).Name == "WELCOME");
            ((BLPromoCodeListFilter)explorer.CurrentFilter).Name = "partner";
            await explorer.LoadReport();
            Assert.Equal("partner1", Assert.IsAssignableFrom<BLPromoCodeListItem>(Assert.Single(explorer.Rows)).AffiliateLogin);

            var affiliate = new AffiliateExplorer();
            // The affiliate explorer is loaded with the one id webmaster-1, so its promotional
            // codes node is expected to list only that affiliate's code, PARTNER1.
            affiliate.Load(new BLGUIDList(new[] { new BLBaseGUID("webmaster-1") }));
            await GlobalSession.Open(server, GlobalSession.Node(AffiliateExplorer.NAME, "Promotional codes"), affiliate);
            var row = Assert.IsAssignableFrom<BLPromoCodeListItemForAffiliate>(Assert.Single(affiliate.Rows));
            Assert.Equal("PARTNER1", row.Name);
            // In the affiliate view, the first order property is AffiliateLogin.
            Assert.Equal("AffiliateLogin", row.GetOrderProperties().First());
        }

        [Fact]
        public async Task AnAffiliatesCodeIsDeactivatedAndActivatedOnlyFromTheOtherState()
        {
            var server = await GlobalSession.Login();
            var affiliate = new AffiliateExplorer();
            affiliate.Load(new BLGUIDList(new[] { new BLBaseGUID("webmaster-1") }));
            await GlobalSession.Open(server, GlobalSession.Node(AffiliateExplorer.NAME, "Promotional codes"), affiliate);
            // One ActionArgs over the explorer serves both actions, which read the selection set
            // on it at the time of each check or call.
            var args = new ActionArgs(affiliate, false);
            var deactivate = ActionManager.Instance.GetAction(typeof(DeactivateAffiliatePromotionalCodeAction));
            var activate = ActionManager.Instance.GetAction(typeof(ActivateAffiliatePromotionalCodeAction));

            affiliate.SetSelectedObjects(new[] { Code(affiliate, "PARTNER1") });
            // PARTNER1 starts active, so only deactivate is enabled.
            Assert.Equal(ActionState.Disabled, activate.CheckActionState(args));
            Assert.Equal(ActionState.Normal, deactivate.CheckActionState(args));
            // The reload is awaited from before the call, so a reload that the action finishes
            // quickly is not missed.
            var reload = GlobalSession.NextReload(affiliate);
            deactivate.Call(args);
            await reload;
            Assert.Equal("Inactive", Code(affiliate, "PARTNER1").Status);

            // The selection is set again from the reloaded rows before the state is checked,
            // because the status is now Inactive.
            affiliate.SetSelectedObjects(new[] { Code(affiliate, "PARTNER1") });
            Assert.Equal(ActionState.Disabled, deactivate.CheckActionState(args));
            reload = GlobalSession.NextReload(affiliate);
            activate.Call(args);
            await reload;
            Assert.Equal("Active", Code(affiliate, "PARTNER1").Status);
        }
    }
}
