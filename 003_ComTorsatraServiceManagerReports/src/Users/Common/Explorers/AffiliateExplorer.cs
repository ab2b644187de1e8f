using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers
{
    /// <summary>
    /// The explorer an affiliate link opens for the affiliates: its reports list only what
    /// concerns them (their filters' Ids).
    /// </summary>
    internal class AffiliateExplorer : BLControllerBase
    {
        public const string NAME = "Affiliate Explorer";

        public AffiliateExplorer()
            : base(NAME)
        {
        }

        public override object GetRootObject()
        {
            return RootIds;
        }

        protected override void InitFilter(BLBaseFilter filter)
        {
            if (filter is IGUIDListFilter affiliates)
            {
                affiliates.Ids = RootIds;
            }
        }
    }
}
