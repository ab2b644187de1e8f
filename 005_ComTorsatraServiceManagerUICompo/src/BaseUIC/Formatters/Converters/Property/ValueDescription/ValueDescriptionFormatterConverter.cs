/*
 * Formats a property with the descriptor's ValueDescriptionFormatter and passes the description
 * string to the binding. A null string stays null.
 */
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property.ValueDescription
{
  public class ValueDescriptionFormatterConverter : FormatterConverter<string>
  {
    protected override IValuePropertyFormatter<string> GetFormatter(IPropertyDescriptor propertyDescriptor)
    {
      return propertyDescriptor.ValueDescriptionFormatter;
    }
  }
}
