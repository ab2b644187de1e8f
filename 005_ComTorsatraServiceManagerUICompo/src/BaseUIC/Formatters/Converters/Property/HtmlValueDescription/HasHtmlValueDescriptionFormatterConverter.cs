/*
 * Gives true only for a property whose value description is HTML and whose description formatter
 * yields a string.
 */
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property.HtmlValueDescription
{
  public class HasHtmlValueDescriptionFormatterConverter : HasValueFormatterConverter<string>
  {
    protected override IValuePropertyFormatter<string> GetFormatter(IPropertyDescriptor propertyDescriptor)
    {
      // Returning null makes the base produce default(string), so non-HTML descriptions always
      // give false.
      if (!propertyDescriptor.IsValueDescriptionHtml)
      {
        return null;
      }

      return propertyDescriptor.ValueDescriptionFormatter;
    }
  }
}
