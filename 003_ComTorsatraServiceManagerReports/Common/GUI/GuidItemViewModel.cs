using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;

namespace Com.Torsatra.ServiceManager.Reports.Common.GUI
{
    /// <summary>
    /// An item of a list keyed by a server id, shown by its name.
    /// </summary>
    public class GuidItemViewModel : ItemViewModel<BLBaseGUID>
    {
        public GuidItemViewModel(BLBaseGUID key, string value)
            : base(key, value)
        {
        }

        public GuidItemViewModel(BLBaseGUID key, string value, bool isSelected, bool isEnabled)
            : base(key, value, isSelected, isEnabled)
        {
        }

        /// <summary>
        /// Whether the object the item stands for may be edited; true unless its list says otherwise.
        /// </summary>
        public bool IsEditable { get; set; } = true;

        /// <summary>
        /// Shows the item under a new name, after the object was renamed.
        /// </summary>
        public void Rename(string value)
        {
            Value = value;
            OnPropertyChanged(nameof(Value));
        }
    }
}
