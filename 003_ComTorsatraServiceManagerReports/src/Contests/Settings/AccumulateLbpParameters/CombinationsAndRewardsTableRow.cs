using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters
{
    /// <summary>
    /// The leaderboard points a card combination earns when its hand is won, lost or folded; a
    /// null earns nothing in that case.
    /// </summary>
    internal class CombinationsAndRewardsTableRow
    {
        public CombinationsAndRewardsTableRow(BLBaseGUID combinationId)
        {
            CombinationId = combinationId;
        }

        public BLBaseGUID CombinationId { get; }

        public int? PointsForWin { get; set; }

        public int? PointsForLoss { get; set; }

        public int? PointsForFold { get; set; }
    }
}
