/*
 * Paints a progress bar as a horizontal brush. It is solid in the value's color up to the progress
 * fraction and transparent beyond it. Progress is read as a percentage. A progress of 0 gives
 * null, so no brush is drawn.
 */
using System;
using System.Windows.Media;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property.Progress
{
  public class ProgressValueFormatterConverter : FormatterConverter<ProgressValue>
  {
    protected override IValuePropertyFormatter<ProgressValue> GetFormatter(IPropertyDescriptor propertyDescriptor)
    {
      return propertyDescriptor.ProgressValueFormatter;
    }

    protected override object ConvertValue(ProgressValue progressValue)
    {
      // Zero progress gives no brush at all, rather than a fully transparent one.
      if (progressValue == null || progressValue.Progress == 0)
      {
        return null;
      }

      Color color = progressValue.Color.ConvertColor();
      // The cast makes the division fractional. For example, Progress 40 gives an offset of 0.4.
      Double offset = (Double) progressValue.Progress / 100;
      GradientStop gradient1 = new GradientStop(color, offset);
      // Both stops share the same offset, so the color ends sharply at that point. With 40 the
      // left 40 percent is colored and the rest is transparent.
      GradientStop gradient2 = new GradientStop(Colors.Transparent, offset);
      GradientStopCollection gradientStopCollection = new GradientStopCollection(new[] {gradient1, gradient2});
      // An angle of 0 runs the gradient from left to right.
      return new LinearGradientBrush(gradientStopCollection, 0);
    }
  }
}
