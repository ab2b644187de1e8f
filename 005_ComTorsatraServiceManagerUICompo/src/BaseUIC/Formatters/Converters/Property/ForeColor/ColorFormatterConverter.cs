/*
 * Formats a property with the descriptor's color formatter and turns the color into a brush
 * through ConvertColorToBrush. No color gives null.
 */
using System;
using System.Drawing;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property.ForeColor
{
  public class ColorFormatterConverter : FormatterConverter<Color?>
  {
    protected override IValuePropertyFormatter<Color?> GetFormatter(IPropertyDescriptor propertyDescriptor)
    {
      return propertyDescriptor.ColorFormatter;
    }

    protected override object ConvertValue(Color? value)
    {
      if (!value.HasValue)
      {
        // Only a direct call can get here with null, because the inherited Convert filters null
        // first.
        throw new ArgumentNullException(nameof(value));
      }

      return value.Value.ConvertColorToBrush();
    }
  }
}
