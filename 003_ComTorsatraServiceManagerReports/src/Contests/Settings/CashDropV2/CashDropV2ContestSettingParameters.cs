/*
 * Holds the parameters of the second cash drop contest type: optional rake and raked-hand
 * thresholds, the number of drops, prize settings and closing behaviour.
 */
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2
{
    class CashDropV2ContestSettingParameters : ContestSettingParameters
    {
        public Money? GeneratedRake { get; set; }
        public int PrizeDropsNumber { get; set; }
        public CashDropPrize PrizeSettings { get; set; }
        public int? RakedHands { get; set; }
        public bool CloseAfterLastDrop { get; set; }
    }
}
