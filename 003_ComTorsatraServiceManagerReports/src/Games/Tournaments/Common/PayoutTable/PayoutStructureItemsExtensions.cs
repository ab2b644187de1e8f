using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable
{
    /// <summary>
    /// Puts payout tables into the lists the editors pick them from.
    /// </summary>
    internal static class PayoutStructureItemsExtensions
    {
        /// <summary>
        /// One item per table, keyed by its id and named by its name, in the given order.
        /// </summary>
        public static IReadOnlyList<GuidItemViewModel> GetGuidItemViewModels(this IEnumerable<BLPayoutStructureItem> items)
        {
            return items.Select(item => new GuidItemViewModel(item.Guid, item.Name, true, true)).ToList();
        }
    }
}
