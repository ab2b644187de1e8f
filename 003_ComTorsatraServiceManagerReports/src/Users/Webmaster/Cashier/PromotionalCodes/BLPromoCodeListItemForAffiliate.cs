/*
 * Promotional code list item for an affiliate. It is built from the same transport as the base
 * item, and its column order puts the affiliate login first.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.PromotionalCodes
{
    using BaseUI;
    using BizLogic;
    using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes;
    using TransportLayer;
    using Utils;

    [ClassVersion("1.8")]
    class BLPromoCodeListItemForAffiliate : BLPromoCodeListItem
    {
        protected BLPromoCodeListItemForAffiliate(TPromoCodeListItem transport, IServer server) : base(transport, server)
        {
        }

        public override string[] GetOrderProperties()
        {
            // Only StatusChangeDate uses nameof, so renaming that property updates this list. The
            // other entries are plain strings that the compiler does not check against property
            // names.
            return new[]
                {
                    "AffiliateLogin", "CreatorLogin", "CreationDate", "Name", "Status",
                    "RewardMemo", "UsageTypeMemo", "LimitsMemo", "UsageNumber", nameof(StatusChangeDate)
                };
        }

        protected BLPromoCodeListItemForAffiliate()
        {
        }
    }
}
