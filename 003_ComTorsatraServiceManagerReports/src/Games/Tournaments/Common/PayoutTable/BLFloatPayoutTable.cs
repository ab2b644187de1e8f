using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable
{
    /// <summary>
    /// A cash-by-place table: one column of place percents per players-count range.
    /// </summary>
    internal class BLFloatPayoutTable : BLBasePayoutTable
    {
        public BLFloatPayoutTable(string name, IReadOnlyList<FloatPayoutStructureColumn> columns, BLBaseGUID id)
            : base(name, id)
        {
            Columns = columns.ToList();
        }

        public IReadOnlyList<FloatPayoutStructureColumn> Columns { get; }

        /// <summary>
        /// A new table's single column: from 2 players on (an open end is stored as -1, as the editor
        /// stores it), the first place takes everything.
        /// </summary>
        public static IReadOnlyList<FloatPayoutStructureColumn> GetDefaultColumns()
        {
            return new[]
            {
                new FloatPayoutStructureColumn(new BLIntRangeFilter(2, -1),
                    new[] { new BLIntRangeFilter(1, 1) },
                    new[] { 100m })
            };
        }
    }
}
