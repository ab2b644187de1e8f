/*
 * Turns the descriptor's color formatter result into a brush through ConvertColorToBrush. A null
 * color is stopped earlier by ObjectFormatterConverter, which gives null and therefore no brush.
 */
using System;
using System.Drawing;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Object.ForeColor
{
  public class ColorObjectFormatterConverter : ObjectFormatterConverter<Color?>
  {
    protected override IObjectFormatter<Color?> GetObjectFormatter(IObjectPropertiesDescriptor objectPropertiesDescriptor)
    {
      return objectPropertiesDescriptor.ColorFormatter;
    }

    protected override object ConvertValue(Color? value)
    {
      // Reached with null only on a direct call, because the inherited Convert returns null before
      // calling this method.
      if (!value.HasValue)
      {
        throw new ArgumentNullException(nameof(value));
      }

      return value.Value.ConvertColorToBrush();
    }
  }
}
