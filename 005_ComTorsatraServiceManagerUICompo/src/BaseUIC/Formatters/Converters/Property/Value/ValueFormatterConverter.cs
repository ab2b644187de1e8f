/*
 * Formats a property with the descriptor's ValueFormatter and passes any non-null result to the
 * binding unchanged.
 */
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property.Value
{
  public class ValueFormatterConverter : FormatterConverter<object>
  {
    protected override IValuePropertyFormatter<object> GetFormatter(IPropertyDescriptor propertyDescriptor)
    {
      return propertyDescriptor.ValueFormatter;
    }
  }
}
