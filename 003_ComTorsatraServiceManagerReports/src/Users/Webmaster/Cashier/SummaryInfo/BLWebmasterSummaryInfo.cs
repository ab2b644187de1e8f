/*
 * Builds an affiliate's summary row from its transport object. The affiliate, full name, balance
 * and adjustments total are copied once in the constructor. The affiliate itself is hidden, and
 * Account is the link column that also serves as the default explorer.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.SummaryInfo
{
    using System;
    using System.ComponentModel;
    using BaseUI;
    using BizLogic;
    using TransportLayer;
    using Com.Torsatra.ServiceManager.Reports.Base;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink;
    using Users.Common;

    /// <summary>
    /// An affiliate's summary: his account, name, balance and the revenue adjustments made.
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    class BLWebmasterSummaryInfo : BLReportBase
    {
        protected BLWebmasterSummaryInfo()
        {
        }

        protected BLWebmasterSummaryInfo(TWebmasterSummaryInfo transport, IServer server)
            : base(transport, server)
        {
            this.Webmaster = TLConverter.GetWebmaster(transport.webmaster, server);
            this.FullName = transport.fullName;
            this.Balance = TLConverter.GetMoney(transport.balance);
            // Adjustments is a single Money total taken from the transport, not a list of the
            // individual adjustments.
            this.Adjustments = TLConverter.GetMoney(transport.adjustments);
        }

        /// <summary>
        /// The affiliate.
        /// </summary>
        [Browsable(false)]
        public BLWebmaster Webmaster { get; }

        [CommonCategory]
        [DisplayText("Affiliate")]
        [ShowLinkButton]
        public AffiliateExplorerLink Account => this.Webmaster == null ? null : new AffiliateExplorerLink(this.Webmaster, this.Webmaster.IdentifyName);

        [CommonCategory]
        [DisplayText("Full name")]
        public string FullName { get; }

        [CommonCategory]
        [DisplayText("Balance")]
        [EditMaskString(EditMaskKeys.Currency)]
        public Money Balance { get; }

        [CommonCategory]
        [DisplayText("Adjustments")]
        [EditMaskString(EditMaskKeys.Currency)]
        public Money Adjustments { get; }

        public override string DefaultExplorer => nameof(Account);

        public override string GetCaption()
        {
            // With a null Webmaster the caption is just the "Affiliate " prefix.
            return "Affiliate " + this.Webmaster?.IdentifyName;
        }

        public override string[] GetOrderProperties()
        {
            // The columns are listed by nameof, so renaming a property keeps this order list in
            // step.
            return new[] { nameof(Account), nameof(FullName), nameof(Balance), nameof(Adjustments) };
        }
    }
}
