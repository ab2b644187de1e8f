/*
 * Starts promotional code creation for the selected affiliate. It turns the affiliate summary into
 * a webmaster-type BLUser and runs PromotionalCodeActionLogic with the affiliate list item type.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.PromotionalCodes
{
    using BizLogic;
    using Reports.Global.Cashier.Settings.PromotionalCodes;
    using SummaryInfo;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Users.Common;
    using ReportsBase;

    class CreatePromotionalCodeForAffiliateAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Add promotional code";
        }

        protected override string Permission => "Add affiliate promotional code (Affiliate Explorer)";

        protected override async void Execute(BLBase selectedObject)
        {
            var sourceWebmaster = (BLWebmasterSummaryInfo)selectedObject;
            var server = sourceWebmaster.Server;
            // The user type constants come from the session cache entry for this affiliate's
            // server.
            var userTypes = SessionDataCache.Instance[server].Constants.UserTypes;
            // The user copies the affiliate's account text as Name, plus its full name and Guid,
            // and is marked with the Webmaster user type.
            var user = new BLUser(server)
            {
                Name = sourceWebmaster.Account.ToString(),
                FullName = sourceWebmaster.FullName,
                Guid = sourceWebmaster.Guid,
                UserType = userTypes.Webmaster
            };
            // The affiliate list item type is passed to the logic together with the built user and
            // the server. Both Call arguments are null.
            await new PromotionalCodeActionLogic(user, server, typeof(BLPromoCodeListItemForAffiliate)).Call(null, null);
        }
    }
}
