/*
 * One read-only row of the promotional code list, built from a TPromoCodeListItem. The constructor
 * copies every field once, turning the two dates through TLConverterBase.GetDateTime; after that
 * no property can be set. The DisplayText and category attributes label the columns, and
 * GetOrderProperties fixes their order. Active is kept raw and shown through the Status text.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes
{
    /// <summary>
    /// One row of the promotional code list, built from the server's list item.
    /// </summary>
    [ClassVersion("1.0")]
    class BLPromoCodeListItem : BLReportBase
    {
        /// <summary>
        /// The base constructor gets the transport and server first; this class then copies the
        /// row's own fields.
        /// </summary>
        protected BLPromoCodeListItem(TPromoCodeListItem transport, IServer server) : base(transport, server)
        {
            Name = transport.name;
            Active = transport.active;
            AffiliateLogin = transport.affiliateLogin;
            CreatorLogin = transport.creatorLogin;
            // The transport dates are converted here, so the properties hold DateTime values.
            CreationDate = TLConverterBase.GetDateTime(transport.creationDate);
            StatusChangeDate = TLConverterBase.GetDateTime(transport.statusChangeDate);
            RewardMemo = transport.rewardMemo;
            UsageTypeMemo = transport.usageTypeMemo;
            LimitsMemo = transport.limitsMemo;
            UsageNumber = transport.usageNumber;
        }

        /// <summary>
        /// Leaves every property at its default.
        /// </summary>
        protected BLPromoCodeListItem()
        {
        }

        [CommonCategory]
        [DisplayText("Promotional code")]
        public string Name { get; }

        /// <summary>
        /// Shows Active as text.
        /// </summary>
        [CommonCategory]
        [DisplayText("Status")]
        public string Status => Active ? "Active" : "Inactive";

        [CommonCategory]
        [DisplayText("Affiliate")]
        public string AffiliateLogin { get; }

        [CommonCategory]
        [DisplayText("Created by")]
        public string CreatorLogin { get; }

        [CommonCategory]
        [DisplayText("Created")]
        public DateTime CreationDate { get; }

        [CommonCategory]
        [DisplayText("Status changed")]
        public DateTime StatusChangeDate { get; }

        [CommonCategory]
        [DisplayText("Rewards")]
        [MemoString]
        public string RewardMemo { get; }

        [CommonCategory]
        [DisplayText("Usage")]
        [MemoString]
        public string UsageTypeMemo { get; }

        [CommonCategory]
        [DisplayText("Limits")]
        [MemoString]
        public string LimitsMemo { get; }

        [CommonCategory]
        [DisplayText("Times used")]
        public long UsageNumber { get; }

        /// <summary>
        /// Raw flag kept for the activate and deactivate actions and for the Status text.
        /// </summary>
        public bool Active { get; }

        public override string GetCaption()
        {
            return "Promotional code";
        }

        /// <summary>
        /// Column order: Status is listed instead of Active, and StatusChangeDate comes last even
        /// though it is declared right after CreationDate. Names left out of this list, such as
        /// Active, do not appear in it.
        /// </summary>
        public override string[] GetOrderProperties()
        {
            return new[]
                {
                    nameof(Name), nameof(Status), nameof(AffiliateLogin), nameof(CreatorLogin), nameof(CreationDate),
                    nameof(RewardMemo), nameof(UsageTypeMemo), nameof(LimitsMemo), nameof(UsageNumber), nameof(StatusChangeDate)
                };
        }
    }
}
