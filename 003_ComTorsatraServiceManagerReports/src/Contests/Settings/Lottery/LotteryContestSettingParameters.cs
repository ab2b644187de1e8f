using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Lottery
{
    /// <summary>
    /// Settings of a lottery contest: who takes part, the points each combination earns, the
    /// ticket multipliers per wallet and the draw day. The multipliers change only through
    /// SetPointsMultipliers.
    /// </summary>
    internal class LotteryContestSettingParameters : ContestSettingParameters
    {
        private readonly List<RangedValues> pointsMultipliers = new List<RangedValues>();

        public LotteryContestSettingParameters(bool minThreeActivePlayers, decimal minRake, IReadOnlyList<LotteryPointsTableRow> pointsTable, int dayOfTheWeekToDraw)
        {
            MinThreeActivePlayers = minThreeActivePlayers;
            MinRake = minRake;
            PointsTable = pointsTable;
            DayOfTheWeekToDraw = dayOfTheWeekToDraw;
        }

        public bool MinThreeActivePlayers { get; }

        public decimal MinRake { get; }

        /// <summary>
        /// One row per poker combination with the points it earns.
        /// </summary>
        public IReadOnlyList<LotteryPointsTableRow> PointsTable { get; }

        public int DayOfTheWeekToDraw { get; }

        public int MinHoleCardsUsed { get; set; }

        public bool ParticipantsShouldBeTrusted { get; set; }

        public string TicketNumberPrefix { get; set; }

        public IReadOnlyList<RangedValues> PointsMultipliers => pointsMultipliers.AsReadOnly();

        /// <summary>
        /// Replaces the multipliers with a copy of the given ones.
        /// </summary>
        public void SetPointsMultipliers(IEnumerable<RangedValues> pointsMultipliers)
        {
            this.pointsMultipliers.Clear();
            this.pointsMultipliers.AddRange(pointsMultipliers.ToList());
        }
    }
}
