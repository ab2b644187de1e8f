namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.AffiliateRevenueAdjustments
{
    /// <summary>
    /// The revenue adjustment of the affiliates' report in the Server Explorer.
    /// </summary>
    class ServerRevenueAdjustmentAction : RevenueAdjustmentAction
    {
        public ServerRevenueAdjustmentAction()
            : base("Make affiliate revenue adjustment (Server Explorer)")
        {
        }
    }

    /// <summary>
    /// The revenue adjustment of the affiliate's summary in the Affiliate Explorer.
    /// </summary>
    class AffiliateRevenueAdjustmentAction : RevenueAdjustmentAction
    {
        public AffiliateRevenueAdjustmentAction()
            : base("Make affiliate revenue adjustment (Affiliate Explorer)")
        {
        }
    }
}
