using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.ReadOnly
{
    /// <summary>
    /// Non-generic read-only display for values of any type.
    /// </summary>
    public class ReadOnlyLayoutItemValueViewModel : ReadOnlyLayoutItemValueViewModel<object>
    {
        public ReadOnlyLayoutItemValueViewModel(PropertyDescriptorViewModel propertyDescriptorViewModel,
            BLBase reportObject, IObjectPropertiesDescriptor objectPropertiesDescriptor,
            ISessionEnvironment sessionEnvironment) :
            base(propertyDescriptorViewModel, reportObject, objectPropertiesDescriptor, sessionEnvironment)
        {
        }
    }
}
