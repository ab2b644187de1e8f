/*
 * Lists the kinds of tournament payout table and ties each to the id the server uses for it. The
 * converter takes its ids from the server's BLPayoutStructureTypes constants, so a converter
 * belongs to one set of server constants. Its filtered ConvertDictionary turns an id-keyed name
 * dictionary into one keyed by kind, keeping only the kinds asked for.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable
{
    /// <summary>
    /// The kinds of payout table.
    /// </summary>
    internal enum PayoutStructureType
    {
        CashByPlace,

        CashProportionalToChips,

        TicketsByPrizePool,

        TicketsForSurviving,

        Windfall,

        Manual,

        FixedCash
    }

    /// <summary>
    /// Maps each kind of payout table to the server's id of it and back.
    /// </summary>
    internal class PayoutStructureTypeEnumConverter : GuidEnumConverter<PayoutStructureType>
    {
        public PayoutStructureTypeEnumConverter(BLPayoutStructureTypes types)
            : base(new Dictionary<PayoutStructureType, BLBaseGUID>
            {
                [PayoutStructureType.CashByPlace] = types.CashByPlace,
                [PayoutStructureType.CashProportionalToChips] = types.CashProportionalToChips,
                [PayoutStructureType.TicketsByPrizePool] = types.TicketsByPrizePool,
                [PayoutStructureType.TicketsForSurviving] = types.TicketsForSurviving,
                [PayoutStructureType.Windfall] = types.Windfall,
                [PayoutStructureType.Manual] = types.Manual,
                [PayoutStructureType.FixedCash] = types.FixedCash
            })
        {
        }

        /// <summary>
        /// The dictionary's names of the given kinds only.
        /// </summary>
        public IReadOnlyDictionary<PayoutStructureType, string> ConvertDictionary(
            IReadOnlyDictionary<BLBaseGUID, string> dictionary, IReadOnlyList<PayoutStructureType> types)
        {
            // Entries are re-keyed by kind first, then kept only if their kind is in types; with
            // types [Manual, FixedCash] the result holds at most those two keys, and an empty
            // types list gives an empty dictionary.
            return ConvertDictionary(dictionary).Where(pair => types.Contains(pair.Key))
                .ToDictionary(pair => pair.Key, pair => pair.Value);
        }
    }
}
