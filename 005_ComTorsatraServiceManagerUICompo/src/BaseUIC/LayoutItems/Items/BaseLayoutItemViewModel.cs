/*
 * Base for the entries of a property layout, adding a caption that only subclasses can set.
 */
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Items
{
    public abstract class BaseLayoutItemViewModel : BaseValidateViewModel
    {
        public string Caption { get; protected set; }
    }
}
