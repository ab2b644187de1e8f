/*
 * Reuses the generic promotional code activation action under the Affiliate Explorer activation
 * permission.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.PromotionalCodes
{
    using Reports.Global.Cashier.Settings.PromotionalCodes;

    class ActivateAffiliatePromotionalCodeAction : ActivatePromotionalCodeAction
    {
        protected override string Permission => "Activate affiliate promotional code (Affiliate Explorer)";
    }
}
