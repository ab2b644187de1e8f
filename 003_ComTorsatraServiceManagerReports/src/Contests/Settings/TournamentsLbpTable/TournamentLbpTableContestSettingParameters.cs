using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.LbpTable;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable
{
    /// <summary>
    /// The parameters of a tournaments leaderboard table (TLT) contest: one points table, or
    /// several each with its condition, and the optional multipliers by buy-in.
    /// </summary>
    internal class TournamentLbpTableContestSettingParameters : ContestSettingParameters
    {
        private readonly List<RangedValues> pointsMultipliers = new List<RangedValues>();

        public TournamentLbpTableContestSettingParameters(IReadOnlyList<TltPointsTable> tables)
        {
            Tables = tables;
        }

        public IReadOnlyList<TltPointsTable> Tables { get; }

        public IReadOnlyList<RangedValues> PointsMultipliers => pointsMultipliers.AsReadOnly();

        public void SetPointsMultipliers(IReadOnlyList<RangedValues> pointsMultipliers)
        {
            this.pointsMultipliers.Clear();
            this.pointsMultipliers.AddRange(pointsMultipliers);
        }
    }
}
