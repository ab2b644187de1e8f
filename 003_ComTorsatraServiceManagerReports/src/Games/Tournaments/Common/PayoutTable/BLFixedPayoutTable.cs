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
        /// Whether a place gets a tournament ticket: the ticket up to the series' next tournament.
        /// </summary>
        public bool ContainsTicketUpRow => Items.Any(item => item.TicketType == PayoutTicketType.TournamentTicket);

        /// <summary>
        /// Whether a place gets buy-ins of the tournament itself.
        /// </summary>
        public bool ContainsTicketOneSelf => Items.Any(item => item.BuyIn > 0);

        /// <summary>
        /// Whether a place gets a cash ticket: the ticket down to the series' cheaper tournament.
        /// </summary>
        public bool ContainsTicketDownRow => Items.Any(item => item.TicketType == PayoutTicketType.CashTicket);

        /// <summary>
        /// A new table's single row: the first place gets one buy-in.
        /// </summary>
        public static IReadOnlyList<BLFixedPayoutTableRow> CreateDefaultItems()
        {
            return new[] { new BLFixedPayoutTableRow(null, 1) };
        }
    }
}
