/*
 * Reuses the generic promotional code deactivation action and changes only the permission, to the
 * Affiliate Explorer deactivation one.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.PromotionalCodes
{
    using Reports.Global.Cashier.Settings.PromotionalCodes;

    class DeactivateAffiliatePromotionalCodeAction : DeactivatePromotionalCodeAction
    {
        protected override string Permission => "Deactivate affiliate promotional code (Affiliate Explorer)";
    }
}
