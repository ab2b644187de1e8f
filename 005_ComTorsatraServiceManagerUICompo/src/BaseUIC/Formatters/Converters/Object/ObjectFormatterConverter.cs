/*
 * Gives null for a null formatted value. Any other value goes to ConvertValue, which returns it
 * unchanged unless a subclass overrides it.
 */
namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Object
{
  public class ObjectFormatterConverter<T> : BaseObjectFormatterConverter<T>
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
