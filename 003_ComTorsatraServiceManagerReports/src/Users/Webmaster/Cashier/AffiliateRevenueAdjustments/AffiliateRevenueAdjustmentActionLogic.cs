namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.AffiliateRevenueAdjustments
{
    using System.Linq;
    using System.Threading.Tasks;
    using BizLogic;
    using CommManagers;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Helpers;
    using Users.Common;
    using Common;

    /// <summary>
    /// Opens the adjustment dialog for the affiliate and records the adjustment typed in it on the
    /// affiliate's server.
    /// </summary>
    class AffiliateRevenueAdjustmentActionLogic
    {
        private readonly BLWebmaster webmaster;
        private readonly AffiliateCashierRepository repository;

        public AffiliateRevenueAdjustmentActionLogic(BLWebmaster webmaster, Money adjustments, IServer server)
        {
            this.webmaster = webmaster;
            this.Adjustments = adjustments;
            this.repository = new AffiliateCashierRepository(server);
        }

        /// <summary>
        /// The adjustments made so far, which the dialog shows.
        /// </summary>
        public Money Adjustments { get; }

        public string Affiliate => this.webmaster.IdentifyName;

        public void Call()
        {
            new AffiliateRevenueAdjustmentForm(this).Show();
        }

        /// <summary>
        /// Records the adjustment in the wallet of the adjustments made so far; the server's
        /// reasons are shown when it refuses.
        /// </summary>
        public async Task<bool> Save(decimal amount, string comment)
        {
            var result = await this.repository.SetRevenueAdjustment(this.webmaster.Guid, new Money(amount, this.Adjustments.WalletId), comment);
            if (!result.IsLoaded && result.LogicErrors.Count > 0)
            {
                MessageHelper.ShowErrorMessage(string.Join("\n", result.LogicErrors.Select(error => error.Code)));
            }

            return result.IsLoaded;
        }
    }
}
