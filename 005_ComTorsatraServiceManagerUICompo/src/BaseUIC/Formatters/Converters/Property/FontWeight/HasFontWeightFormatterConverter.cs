/*
 * Gives true when the descriptor's FontStyle formatter yields a style for the property, and false
 * otherwise.
 */
using System.Drawing;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property.FontWeight
{
  public class HasFontWeightFormatterConverter : HasValueFormatterConverter<FontStyle?>
  {
    protected override IValuePropertyFormatter<FontStyle?> GetFormatter(IPropertyDescriptor propertyDescriptor)
    {
      return propertyDescriptor.FontStyleFormatter;
    }
  }
}
