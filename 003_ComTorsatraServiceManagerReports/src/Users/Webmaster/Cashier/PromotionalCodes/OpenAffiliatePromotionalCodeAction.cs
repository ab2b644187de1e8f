/*
 * Opens an affiliate promotional code through the generic open action. It passes the Affiliate
 * Explorer view permission first and the edit permission second.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.PromotionalCodes
{
    using Reports.Global.Cashier.Settings.PromotionalCodes;

    class OpenAffiliatePromotionalCodeAction : OpenPromotionalCodeAction
    {
        public OpenAffiliatePromotionalCodeAction() : base("View affiliate promotional code (Affiliate Explorer)", "Edit affiliate promotional code (Affiliate Explorer)")
        {
        }
    }
}
