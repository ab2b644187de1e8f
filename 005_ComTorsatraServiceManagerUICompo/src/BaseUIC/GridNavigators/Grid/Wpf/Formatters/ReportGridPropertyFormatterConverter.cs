/*
 * WPF multi-value converter for a single grid cell. It creates the IPropertyFormatterConverter
 * type given as ConverterParameter and passes it the row's business object and the column's
 * PropertyDescriptorViewModel, so the formatter can see the flags and templates of the column's
 * property.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Text;
using System.Windows;
using System.Windows.Data;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Property;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf.Formatters
{
    /// <summary>
    /// Конвертор значения свойства объекта, для ячейки грида
    /// параметр - тип конвертора унаследованый от интерфейса IPropertyFormatterConverter
    /// </summary>
    public class ReportGridPropertyFormatterConverter : IMultiValueConverter
    {
        [ExcludeFromCodeCoverage]
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var propertyFormatter = parameter as Type;
            // A wrong parameter throws ArgumentException before the values are looked at; bound
            // values that cannot be used give null instead.
            if (propertyFormatter == null || !typeof(IPropertyFormatterConverter).IsAssignableFrom(propertyFormatter))
            {
                throw new ArgumentException($"parametermust be assignable fromIPropertyFormatterConverter");
            }
            // Requires exactly three values: values[0] is counted but never read, values[1] must
            // be the row ExpandoObject and values[2] the ColumnViewModel.
            if (values == null || values.Length != 3)
            {
                return null;
            }
            var expandoObject = values[1] as ExpandoObject;
            if (expandoObject == null)
            {
                return null;
            }
            var col = values[2] as ColumnViewModel;
            if (col == null)
            {
                return null;
            }
            // Takes the business object behind the row out of the ExpandoObject.
            var bLBase = BaseReportGridViewModel.GetReportObject(expandoObject);
            // A new converter instance is built on each call, so the type needs a public
            // parameterless constructor.
            var formatterConverter = (IPropertyFormatterConverter)Activator.CreateInstance(propertyFormatter);
            return formatterConverter.Convert(bLBase, col.PropertyDescriptorViewModel);
        }

        [ExcludeFromCodeCoverage]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way conversion is supported.
            throw new NotImplementedException();
        }
    }
}
