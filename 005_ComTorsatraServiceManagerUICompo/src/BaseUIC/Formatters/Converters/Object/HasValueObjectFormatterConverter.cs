/*
 * Gives true when the formatted value is not null, and false otherwise.
 */
namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Object
{
  public class HasValueObjectFormatterConverter<T> : BaseObjectFormatterConverter<T>
  {
    protected override object Convert(T formattedValue)
    {
      return formattedValue != null;
    }
  }
}
