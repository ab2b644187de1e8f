/*
 * One-way converter that returns true when a BaseViewModel's collection property, named by
 * DetailsPropertyName and read through TypeHelper, holds at least one item. A value that is not a
 * BaseViewModel, or a property value that is null or not an ICollection, gives false. ConvertBack
 * throws.
 */
using Com.Torsatra.ServiceManager.Utils;
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Grid
{
    public class DetailButtonVisibleConverter : IValueConverter
    {
        public string DetailsPropertyName { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            BaseViewModel viewModel = value as BaseViewModel;
            if (viewModel == null)
                return false;
            ICollection details = TypeHelper.GetPropertyValue(viewModel.GetType(), DetailsPropertyName, viewModel) as ICollection;
            return details != null && details.Count > 0;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
