using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits
{
    /// <summary>
    /// A limit to the items ticked in a list (the payment systems a deposit may come through).
    /// </summary>
    public class ListLimitViewModel : LimitViewModel
    {
        private ObservableCollection<GuidItemViewModel> items = new ObservableCollection<GuidItemViewModel>();

        public ObservableCollection<GuidItemViewModel> Items
        {
            get => items;
            private set => SetPropertyValue(ref items, value);
        }

        /// <summary>
        /// Lists the items and ticks the allowed ones; a non-empty allowed list switches the limit on.
        /// </summary>
        public void SetItems(IReadOnlyDictionary<BLBaseGUID, string> allItems, IReadOnlyList<BLBaseGUID> allowed)
        {
            Items = new ObservableCollection<GuidItemViewModel>(allItems.Select(item => new GuidItemViewModel(item.Key, item.Value, allowed != null && allowed.Contains(item.Key), true)));
            IsChecked = allowed != null && allowed.Any();
        }

        /// <summary>
        /// The ticked items.
        /// </summary>
        public List<BLBaseGUID> Value => Items.Where(item => item.IsSelected).Select(item => item.Key).ToList();

        public void SetOldValue(IReadOnlyList<BLBaseGUID> oldValue)
        {
            var current = IsChecked ? Value : new List<BLBaseGUID>();
            var old = oldValue ?? new List<BLBaseGUID>();
            IsChanged = current.Count != old.Count || current.Except(old).Any();
        }
    }
}
