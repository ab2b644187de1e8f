using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;

namespace Com.Torsatra.ServiceManager.Reports.Common.GUI
{
    /// <summary>
    /// Items of combo boxes and lists made from dictionaries.
    /// </summary>
    public static class ComboUtils
    {
        /// <summary>
        /// An item per entry of the dictionary, in its order.
        /// </summary>
        public static ObservableCollection<GuidItemViewModel> GetGuidItemViewModels(this IEnumerable<KeyValuePair<BLBaseGUID, string>> dictionary)
        {
            return new ObservableCollection<GuidItemViewModel>(dictionary.Select(item => new GuidItemViewModel(item.Key, item.Value)));
        }

        /// <summary>
        /// An item per entry of the dictionary of enum-like keys, in its order.
        /// </summary>
        public static ObservableCollection<ItemViewModel<T>> GetItemViewModels<T>(IEnumerable<KeyValuePair<T, string>> dictionary)
        {
            return new ObservableCollection<ItemViewModel<T>>(dictionary.Select(item => new ItemViewModel<T>(item.Key, item.Value)));
        }

        /// <summary>
        /// An item per named object, in the given order.
        /// </summary>
        public static ObservableCollection<GuidItemViewModel> GetGuidItemViewModels(IEnumerable<BLEntityItem> items)
        {
            return new ObservableCollection<GuidItemViewModel>(items.Select(item => new GuidItemViewModel(item.Guid, item.Name)));
        }
    }
}
