namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Fixed
{
    /// <summary>
    /// What one place of a fixed table gets: a ticket of a type, a number of buy-ins, or both.
    /// </summary>
    internal class BLFixedPayoutTableRow
    {
        public BLFixedPayoutTableRow(PayoutTicketType? ticketType, int buyIn)
        {
            TicketType = ticketType;
            BuyIn = buyIn;
        }

        public PayoutTicketType? TicketType { get; }

        public int BuyIn { get; }
    }
}
