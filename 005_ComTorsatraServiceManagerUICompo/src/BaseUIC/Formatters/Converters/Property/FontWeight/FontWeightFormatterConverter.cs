/*
 * Formats a property with the descriptor's FontStyle formatter and turns the resulting style into
 * a WPF font weight through ConvertFontStyleToFontWeight. No style gives null.
 */
using System;
using System.Drawing;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property.FontWeight
{
  public class FontWeightFormatterConverter : FormatterConverter<FontStyle?>
  {
    protected override IValuePropertyFormatter<FontStyle?> GetFormatter(IPropertyDescriptor propertyDescriptor)
    {
      return propertyDescriptor.FontStyleFormatter;
    }

    protected override object ConvertValue(FontStyle? value)
    {
      // A null style is already turned into null by the inherited Convert, so this throw is
      // reached only on a direct call.
      if (!value.HasValue)
      {
        throw new ArgumentNullException(nameof(value));
      }
      return value.Value.ConvertFontStyleToFontWeight();
    }
  }
}
