/*
 * Offers the "Revenue adjustment" command for a selected affiliate summary. CheckState asks
 * UserHelper.IsAffiliateEnabled about the selection, and Execute hands the affiliate, its
 * adjustments and its server to AffiliateRevenueAdjustmentActionLogic.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.AffiliateRevenueAdjustments
{
    using BizLogic;
    using SummaryInfo;
    using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
    using ReportsBase;

    class RevenueAdjustmentAction : SingleSelectionAction
    {
        /// <summary>
        /// The permission name comes from the caller and is returned unchanged by the Permission
        /// override.
        /// </summary>
        public RevenueAdjustmentAction(string permission)
        {
            Permission = permission;
        }

        protected override string Permission { get; }

        public override string GetCaption()
        {
            return "Revenue adjustment";
        }

        protected override bool CheckState(BLBase selectedObject)
        {
            // The as cast yields null for any selection that is not a BLWebmasterSummaryInfo, and
            // that null is what IsAffiliateEnabled receives.
            return UserHelper.IsAffiliateEnabled(selectedObject as BLWebmasterSummaryInfo);
        }

        protected override void Execute(BLBase selectedObject)
        {
            // Unlike the as cast in CheckState, this hard cast throws InvalidCastException for a
            // selection of any other type.
            var bl = (BLWebmasterSummaryInfo)selectedObject;
            new AffiliateRevenueAdjustmentActionLogic(bl.Webmaster, bl.Adjustments, bl.Server).Call();
        }
    }
}
