/*
 * Windfall payout table. It holds a private copy of its rows, and a null or empty row list is
 * rejected with ArgumentNullException.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Windfall
{
    internal class BLWindfallPayoutTable : BLBasePayoutTable
    {
        private readonly List<WindfallPayoutTableRow> items;

        public BLWindfallPayoutTable(string name, IReadOnlyList<WindfallPayoutTableRow> items, BLBaseGUID id)
            : base(name, id)
        {
            if (items is null || !items.Any())
            {
                throw new ArgumentNullException(nameof(items));
            }
            
            // ToList makes a new list, so later changes to the caller's list don't reach this
            // table.
            this.items = items.ToList();
        }

        /// <summary>
        /// Eight default rows, with PrizePool from 2000 down to 2 and all of each row on first
        /// place. Their Probability values add up to exactly 100: 0.003 + 0.007 + 0.03 + 0.35 +
        /// 0.71 + 3.9 + 22.5 + 72.5.
        /// </summary>
        public static IReadOnlyList<WindfallPayoutTableRow> CreateDefaultItems()
        {
            return new List<WindfallPayoutTableRow>
            {
                new WindfallPayoutTableRow(2000, 0.003m, 100, 0m, 0m),
                new WindfallPayoutTableRow(500, 0.007m, 100, 0m, 0m),
                new WindfallPayoutTableRow(100, 0.03m, 100, 0m, 0m),
                new WindfallPayoutTableRow(20, 0.35m, 100, 0m, 0m),
                new WindfallPayoutTableRow(10, 0.71m, 100, 0m, 0m),
                new WindfallPayoutTableRow(6, 3.9m, 100, 0m, 0m),
                new WindfallPayoutTableRow(4, 22.5m, 100, 0m, 0m),
                new WindfallPayoutTableRow(2, 72.5m, 100, 0m, 0m)
            };
        }
        
        public IReadOnlyList<WindfallPayoutTableRow> Items => items;
    }
}
