/*
 * Adapts a formatter to a WPF multi-binding that passes a business object and its
 * IObjectPropertiesDescriptor. The subclass picks the formatter from the descriptor, the object is
 * formatted to a T, and the abstract Convert(T) maps that T to the bound value. A malformed
 * binding gives null. A missing descriptor or formatter gives default(T), which still goes through
 * Convert(T).
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Object
{
  public abstract class BaseObjectFormatterConverter<T> : IMultiValueConverter, IObjectFormatterConverter
  {
    protected abstract object Convert(T formattedValue);

    #region Implements IMultiValueConverter

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      // Exactly two values are expected, in order: the BLBase object first, then its descriptor.
      if (values.Length != 2)
      {
        return null;
      }

      if (!(values[0] is BizLogic.BLBase reportObject))
      {
        return null;
      }

      if (!(values[1] is IObjectPropertiesDescriptor objectPropertiesDescriptor))
      {
        return null;
      }

      return Convert(reportObject, objectPropertiesDescriptor);
    }

    public object Convert(BizLogic.BLBase reportObject, IObjectPropertiesDescriptor objectPropertiesDescriptor)
    {
      T formattedValue = Format(reportObject, objectPropertiesDescriptor);

      return Convert(formattedValue);
    }

    /// <summary>
    /// Both early returns yield default(T), so for a reference or nullable T the subclass receives
    /// null.
    /// </summary>
    private T Format(BizLogic.BLBase reportObject, IObjectPropertiesDescriptor objectPropertiesDescriptor)
    {
      if (objectPropertiesDescriptor == null)
      {
        return default;
      }

      IObjectFormatter<T> formatter = GetObjectFormatter(objectPropertiesDescriptor);
      if (formatter == null)
      {
        return default;
      }

      return formatter.Format(reportObject);
    }

    /// <summary>
    /// The base has no formatter, so a subclass that does not override this always formats to
    /// default(T).
    /// </summary>
    protected virtual IObjectFormatter<T> GetObjectFormatter(IObjectPropertiesDescriptor objectPropertiesDescriptor)
    {
      return null;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }

    #endregion
  }
}
