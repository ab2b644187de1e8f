/*
 * Gives null for a null formatted value. Otherwise the value goes to ConvertValue, whose base
 * version returns it as it is.
 */
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property
{
  public abstract class FormatterConverter<T> : BaseFormatterConverter<T>
  {
    protected override object Convert(T formattedValue)
    {
        if(formattedValue == null)
        {
          return null;
        }

      return ConvertValue(formattedValue);
    }
    
    protected virtual object ConvertValue(T value)
    {
      return value;
    }
  }
}
