/*
 * Gives true when the descriptor's progress formatter yields a ProgressValue, and false when it
 * yields null.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property.Progress
{
  public class HasProgressValueFormatterConverter : HasValueFormatterConverter<ProgressValue>
  {
    protected override IValuePropertyFormatter<ProgressValue> GetFormatter(IPropertyDescriptor propertyDescriptor)
    {
      return propertyDescriptor.ProgressValueFormatter;
    }
  }
}
