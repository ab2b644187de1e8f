using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.LbpTable
{
    /// <summary>
    /// A tournaments leaderboard points table: the points for the finishing places, row by row,
    /// the points of the players who finish outside them, and the condition (a rule on the
    /// tournament) under which the table applies; an empty condition applies to all tournaments.
    /// </summary>
    internal class TltPointsTable
    {
        private readonly List<TltPointsTableRow> rows = new List<TltPointsTableRow>();

        public TltPointsTable()
        {
        }

        public TltPointsTable(IEnumerable<TltPointsTableRow> rows, decimal losersPoints, string condition)
        {
            this.rows.AddRange(rows);
            LosersPoints = losersPoints;
            Condition = condition;
        }

        public IReadOnlyList<TltPointsTableRow> Rows => rows.AsReadOnly();

        public decimal LosersPoints { get; set; }

        public string Condition { get; set; }
    }

    /// <summary>
    /// The points of the next finishing places: a number of places, or a percentage of the field.
    /// </summary>
    internal class TltPointsTableRow
    {
        public TltPointsTableRow(int? places, decimal? percents, decimal points)
        {
            Places = places;
            Percents = percents;
            Points = points;
        }

        public int? Places { get; }

        public decimal? Percents { get; }

        public decimal Points { get; }
    }
}
