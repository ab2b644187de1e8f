/*
 * Formats a property with the descriptor's icon formatter and hands the resulting Image to
 * ConvertImage. No image gives null.
 */
using System.Drawing;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property.Icon
{
  public class IconFormatterConverter : FormatterConverter<Image>
  {
    protected override IValuePropertyFormatter<Image> GetFormatter(IPropertyDescriptor propertyDescriptor)
    {
      return propertyDescriptor.IconFormatter;
    }

    protected override object ConvertValue(Image image)
    {
      // Image is never null here, because the inherited Convert returns null first.
      return image.ConvertImage();
    }
  }
}
