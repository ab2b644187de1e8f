using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Bool;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value
{
    /// <summary>
    /// Creates the editor of a field by its type: a check box for bool and a plain value editor for
    /// everything else (a bool? too, which may hold no value). Reports override Create for their own
    /// editors.
    /// </summary>
    public class LayoutItemValueViewModelFactory
    {
        public virtual ILayoutItemValueViewModel Create(DescWrapper propDesc, object value, IServer server, ValidityData validityData)
        {
            if (propDesc.PropertyType == typeof(bool))
            {
                return new BoolLayoutItemValueViewModel(propDesc.RightText);
            }

            return new SimpleValueLayoutItemValueViewModel<object>();
        }
    }
}
