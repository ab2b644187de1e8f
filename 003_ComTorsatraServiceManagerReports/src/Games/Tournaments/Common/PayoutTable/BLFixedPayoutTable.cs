using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Fixed;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable
{
    /// <summary>
    /// A tickets-by-prize-pool table: one row per finishing place, in place order.
    /// </summary>
    internal class BLFixedPayoutTable : BLBasePayoutTable
    {
        public BLFixedPayoutTable(string name, IReadOnlyList<BLFixedPayoutTableRow> items, BLBaseGUID id)
            : base(name, id)
        {
            Items = items.ToList();
        }

        public IReadOnlyList<BLFixedPayoutTableRow> Items { get; }

        /// <summary>
        /// A new table's single row: the first place gets one buy-in.
        /// </summary>
        public static IReadOnlyList<BLFixedPayoutTableRow> CreateDefaultItems()
        {
            return new[] { new BLFixedPayoutTableRow(null, 1) };
        }
    }
}
