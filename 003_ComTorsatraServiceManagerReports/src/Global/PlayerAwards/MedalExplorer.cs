using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards
{
    /// <summary>
    /// The explorer the medal list's "Issued" link (AWARD_COUNT_LINK) opens for the medals: its
    /// award reports list only the awards of those medals.
    /// </summary>
    class MedalExplorer : BLControllerBase
    {
        public const string NAME = "Medal Explorer";

        public const string AWARD_COUNT_LINK = "AWARD_COUNT_LINK";

        public MedalExplorer()
            : base(NAME)
        {
        }

        public override object GetRootObject()
        {
            return RootIds;
        }

        protected override void InitFilter(BLBaseFilter filter)
        {
            if (filter is BLPlayerAwardFilter awards)
            {
                awards.SetMedals(RootIds);
            }
        }
    }
}
