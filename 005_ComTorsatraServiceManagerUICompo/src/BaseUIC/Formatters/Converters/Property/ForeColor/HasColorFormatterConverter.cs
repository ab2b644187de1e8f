/*
 * Gives true when the descriptor's color formatter yields a color for the property, and false
 * otherwise.
 */
using System.Drawing;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property.ForeColor
{
  public class HasColorFormatterConverter : HasValueFormatterConverter<Color?>
  {
    protected override IValuePropertyFormatter<Color?> GetFormatter(IPropertyDescriptor propertyDescriptor)
    {
      return propertyDescriptor.ColorFormatter;
    }
  }
}
