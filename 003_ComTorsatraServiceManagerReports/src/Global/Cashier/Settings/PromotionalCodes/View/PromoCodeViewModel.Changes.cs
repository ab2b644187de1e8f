using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View
{
    internal partial class PromoCodeViewModel
    {
        /// <summary>
        /// The items of both versions of a list: those in both kept, the new ones added, the
        /// missing ones removed.
        /// </summary>
        private static IEnumerable<LimitItemViewModel> GetChanges(IReadOnlyList<string> oldItems, IReadOnlyList<string> newItems)
        {
            return newItems.Select(item => new LimitItemViewModel(item, oldItems.Contains(item) ? LimitItemChange.None : LimitItemChange.Added))
                           .Concat(oldItems.Where(item => !newItems.Contains(item)).Select(item => new LimitItemViewModel(item, LimitItemChange.Removed)));
        }
    }
}
