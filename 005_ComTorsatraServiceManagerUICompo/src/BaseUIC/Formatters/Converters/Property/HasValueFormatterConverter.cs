/*
 * Gives true when the formatted value is not null, and false otherwise.
 */
namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property
{
  public abstract class HasValueFormatterConverter<T> : BaseFormatterConverter<T>
  {
    protected override object Convert(T formattedValue)
    {
      return formattedValue != null;
    }
  }
}
