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
    }
}
