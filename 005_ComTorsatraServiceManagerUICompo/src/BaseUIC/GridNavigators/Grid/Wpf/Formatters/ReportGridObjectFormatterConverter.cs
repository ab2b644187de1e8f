/*
 * WPF multi-value converter that turns a grid row into a display value. It creates the
 * IObjectFormatterConverter type given as ConverterParameter and passes it the row's business
 * object and the grid view model's ObjectPropertiesDescriptor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Globalization;
using System.Windows.Data;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters.Converters.Object;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf.Formatters
{
    /// <summary>
    /// Конвертор значения объекта, для ячейки грида
    /// параметр - тип конвертора унаследованый от интерфейса IObjectFormatterConverter
    /// </summary>
    public class ReportGridObjectFormatterConverter : IMultiValueConverter
    {
        [ExcludeFromCodeCoverage]
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var objectFormatterType = parameter as Type;
            // A wrong parameter throws ArgumentException, but bound values that cannot be used
            // give null instead.
            if (objectFormatterType == null || !typeof(IObjectFormatterConverter).IsAssignableFrom(objectFormatterType))
            {
                throw new ArgumentException($"parametermust be assignable fromIObjectFormatterConverter");
            }
            // Expects exactly two values: values[0] the row ExpandoObject and values[1] the
            // BaseReportGridViewModel; any other count or type gives null.
            if (values.Length != 2)
            {
                return null;
            }
            var expandoObject = values[0] as ExpandoObject;
            if (expandoObject == null)
            {
                return null;
            }
            var reportGridViewModel = values[1] as BaseReportGridViewModel;
            if (reportGridViewModel == null)
            {
                return null;
            }
            var bLBase = BaseReportGridViewModel.GetReportObject(expandoObject);
            // A new converter instance is built on each call, so the type needs a public
            // parameterless constructor.
            var formatterConverter = (IObjectFormatterConverter)Activator.CreateInstance(objectFormatterType);
            return formatterConverter.Convert(bLBase, reportGridViewModel.ObjectPropertiesDescriptor);
        }

        [ExcludeFromCodeCoverage]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Only one-way conversion is supported.
            throw new NotImplementedException();
        }
    }
}
