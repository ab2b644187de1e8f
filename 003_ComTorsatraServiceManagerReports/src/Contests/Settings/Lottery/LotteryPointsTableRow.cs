using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Lottery
{
    /// <summary>
    /// A row of the lottery points table: a poker combination, the points it earns and the index
    /// of the row that follows it (none for the last).
    /// </summary>
    internal class LotteryPointsTableRow
    {
        public LotteryPointsTableRow(BLBaseGUID combinationId, int points, int? nextRowIndex)
        {
            CombinationId = combinationId;
            Points = points;
            NextRowIndex = nextRowIndex;
        }

        public BLBaseGUID CombinationId { get; }

        public int Points { get; }

        public int? NextRowIndex { get; }
    }
}
