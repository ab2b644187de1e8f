using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Bool;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Range;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Text;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value
{
    /// <summary>
    /// Creates the editor of a field by its type: a check box for bool (three-state for bool?), the
    /// items to tick and the text for a choice that takes a text too, the items to tick for a choice,
    /// the ends of a range, the text of a value typed as text, the texts separated by commas for a
    /// list of texts, a plain value emptied to none for another nullable type, and a plain value
    /// editor for everything else. Reports override Create for their own editors.
    /// </summary>
    public class LayoutItemValueViewModelFactory
    {
        public virtual ILayoutItemValueViewModel Create(DescWrapper propDesc, object value, IServer server, ValidityData validityData)
        {
            if (propDesc.PropertyType == typeof(bool) || propDesc.PropertyType == typeof(bool?))
            {
                return new BoolLayoutItemValueViewModel(propDesc.RightText, propDesc.PropertyType == typeof(bool?));
            }

            if (typeof(IChoiceValue).IsAssignableFrom(propDesc.PropertyType) && typeof(ITextValue).IsAssignableFrom(propDesc.PropertyType))
            {
                return new ChoiceTextLayoutItemValueViewModel(propDesc);
            }

            if (typeof(IChoiceValue).IsAssignableFrom(propDesc.PropertyType))
            {
                return new ChoiceLayoutItemValueViewModel();
            }

            if (RangeLayoutItemValueViewModel.IsRange(propDesc.PropertyType))
            {
                return new RangeLayoutItemValueViewModel(propDesc.PropertyType);
            }

            if (typeof(ITextValue).IsAssignableFrom(propDesc.PropertyType))
            {
                return new TextLayoutItemValueViewModel();
            }

            if (propDesc.PropertyType == typeof(string[]))
            {
                return new TextListLayoutItemValueViewModel();
            }

            if (Nullable.GetUnderlyingType(propDesc.PropertyType) != null)
            {
                return new NullableValueLayoutItemValueViewModel();
            }

            return new SimpleValueLayoutItemValueViewModel<object>();
        }
    }
}
