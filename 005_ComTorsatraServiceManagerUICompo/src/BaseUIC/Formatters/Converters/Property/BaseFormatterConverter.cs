/*
 * Adapts a property value formatter to a WPF multi-binding of three values. This code reads only
 * the second value, a BLBase object, and the third, a PropertyDescriptorViewModel. The subclass
 * picks the formatter from the property descriptor. The property value is then read through
 * PropDescWrapper and formatted with PropertyDescriptorExtensions.Format, and the abstract
 * Convert(T) maps the T to the bound value. A malformed binding gives null, and a missing
 * descriptor or formatter gives default(T).
 */
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property
{
  public abstract class BaseFormatterConverter<T> : IMultiValueConverter, IPropertyFormatterConverter
  {
    protected abstract object Convert(T formattedValue);

    protected abstract IValuePropertyFormatter<T> GetFormatter(IPropertyDescriptor propertyDescriptor);

    #region Implements IMultiValueConverter

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      // Anything other than three values, or a null array, yields null. The first value is not
      // inspected here.
      if (values == null || values.Length != 3)
      {
        return null;
      }

      if (!(values[1] is BizLogic.BLBase reportObject))
      {
        return null;
      }

      if (!(values[2] is PropertyDescriptorViewModel propertyDescriptorViewModel))
      {
        return null;
      }

      return Convert(reportObject, propertyDescriptorViewModel);
    }

    public object Convert(BizLogic.BLBase reportObject, PropertyDescriptorViewModel propertyDescriptorViewModel)
    {
      T formattedValue = Format(reportObject, propertyDescriptorViewModel);

      return Convert(formattedValue);
    }

    private T Format(BizLogic.BLBase reportObject, PropertyDescriptorViewModel propertyDescriptorViewModel)
    {
      // Without a property descriptor, default(T) is passed on, so FormatterConverter subclasses
      // give null and HasValueFormatterConverter subclasses give false.
      IPropertyDescriptor propertyDescriptor = propertyDescriptorViewModel.PropertyDescriptor;
      if (propertyDescriptor == null)
      {
        return default;
      }

      IValuePropertyFormatter<T> formatter = GetFormatter(propertyDescriptor);

      if (formatter == null)
      {
        return default;
      }
      
      // The raw value is read from the same report object that is also handed to the formatter.
      object value = propertyDescriptorViewModel.PropDescWrapper.GetValue(reportObject);
      T formattedValue = PropertyDescriptorExtensions.Format(formatter, value, reportObject);
      
      return formattedValue;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }

    #endregion
  }
}
