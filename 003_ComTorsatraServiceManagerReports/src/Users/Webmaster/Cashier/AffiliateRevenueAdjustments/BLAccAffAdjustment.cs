/*
 * Maps one transport adjustment into a report row. The affiliate is kept in a private field and
 * exposed only as an explorer link. Amount, comment, initiator and date are copied once in the
 * constructor, and the grid shows them in the order that GetOrderProperties lists.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.AffiliateRevenueAdjustments
{
    using System;
    using BaseUI;
    using BizLogic;
    using TransportLayer;
    using Com.Torsatra.ServiceManager.Reports.Base;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink;
    using Users.Common;

    /// <summary>
    /// A revenue adjustment of an affiliate: amount, comment, who made it and when.
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    class BLAccAffAdjustment : BLReportBase
    {
        /// <summary>
        /// The field is kept private, so the grid sees the affiliate only through the Webmaster
        /// link column.
        /// </summary>
        private readonly BLWebmaster webmaster;

        protected BLAccAffAdjustment()
        {
        }

        protected BLAccAffAdjustment(TAccAffAdjustment transport, IServer server)
            : base(transport, server)
        {
            this.webmaster = TLConverter.GetWebmaster(transport.webmaster, server);
            // GetMoney is used rather than GetMoneyNullable, so Amount is a plain Money value
            // shown with the currency edit mask.
            this.Amount = TLConverter.GetMoney(transport.amount);
            this.Comment = transport.comment;
            this.Initiator = transport.initiator;
            this.Date = TLConverterBase.GetDateTime(transport.date);
        }

        [CommonCategory]
        [DisplayText("Affiliate")]
        [ShowLinkButton]
        public AffiliateExplorerLink Webmaster => this.webmaster == null ? null : new AffiliateExplorerLink(this.webmaster, this.webmaster.IdentifyName);

        [CommonCategory]
        [DisplayText("Amount")]
        [EditMaskString(EditMaskKeys.Currency)]
        public Money Amount { get; }

        [CommonCategory]
        [DisplayText("Comment")]
        public string Comment { get; }

        [CommonCategory]
        [DisplayText("Initiator")]
        public string Initiator { get; }

        [CommonCategory]
        [DisplayText("Date")]
        [DisplayFormatString("G")]
        public DateTime Date { get; }

        public override string GetCaption()
        {
            // The caption is fixed text, so every adjustment row carries the same title.
            return "Affiliate revenue adjustment";
        }

        public override string[] GetOrderProperties()
        {
            return new[] { nameof(Webmaster), nameof(Amount), nameof(Comment), nameof(Initiator), nameof(Date) };
        }
    }
}
