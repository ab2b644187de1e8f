using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters
{
    /// <summary>
    /// The parameters of a high combination leaderboard (HCL) contest: the game type, the points
    /// table by combination, the table conditions and the optional multipliers by table stake.
    /// </summary>
    internal class HighHandAccumulateLbpContestSettingParameters : ContestSettingParameters
    {
        private readonly List<RangedValues> pointsMultipliers = new List<RangedValues>();

        public HighHandAccumulateLbpContestSettingParameters(
            BLBaseGUID gameType,
            IReadOnlyList<CombinationsAndRewardsTableRow> combinationsAndRewards,
            bool minThreeActivePlayers,
            decimal minRake)
        {
            GameType = gameType;
            CombinationsAndRewards = combinationsAndRewards;
            MinThreeActivePlayers = minThreeActivePlayers;
            MinRake = minRake;
        }

        public BLBaseGUID GameType { get; }

        public IReadOnlyList<CombinationsAndRewardsTableRow> CombinationsAndRewards { get; }

        public bool MinThreeActivePlayers { get; }

        public decimal MinRake { get; }

        public bool CombinationMustIncludeBothPocketCards { get; set; }

        public bool PlayerMustWentToShowdown { get; set; }

        /// <summary>
        /// The multipliers by table stake, one table per wallet; empty when points do not differ by stake.
        /// </summary>
        public IReadOnlyList<RangedValues> PointsMultipliers => pointsMultipliers.AsReadOnly();

        public void SetPointsMultipliers(IReadOnlyList<RangedValues> pointsMultipliers)
        {
            this.pointsMultipliers.Clear();
            this.pointsMultipliers.AddRange(pointsMultipliers);
        }
    }
}
