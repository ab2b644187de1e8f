using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Fixed
{
    /// <summary>
    /// The kinds of ticket a place of a fixed payout table can get.
    /// </summary>
    public enum PayoutTicketType
    {
        TournamentTicket,

        CashTicket
    }

    /// <summary>
    /// Maps each kind of ticket to the server's id of it and back.
    /// </summary>
    internal class PayoutTicketTypeEnumConverter : GuidEnumConverter<PayoutTicketType>
    {
        public PayoutTicketTypeEnumConverter(BLPayoutTicketTypes types)
            : base(new Dictionary<PayoutTicketType, BLBaseGUID>
            {
                [PayoutTicketType.TournamentTicket] = types.TournamentTicket,
                [PayoutTicketType.CashTicket] = types.CashTicket
            })
        {
        }
    }
}
