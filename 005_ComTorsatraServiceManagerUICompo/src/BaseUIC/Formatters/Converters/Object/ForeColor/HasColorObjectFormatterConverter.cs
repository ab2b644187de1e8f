/*
 * Gives true when the descriptor's color formatter yields a color for the object, and false when
 * it yields none or no formatter exists.
 */
using System.Drawing;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Object.ForeColor
{
  public class HasColorObjectFormatterConverter : HasValueObjectFormatterConverter<Color?>
  {
    protected override IObjectFormatter<Color?> GetObjectFormatter(IObjectPropertiesDescriptor objectPropertiesDescriptor)
    {
      return objectPropertiesDescriptor.ColorFormatter;
    }
  }
}
