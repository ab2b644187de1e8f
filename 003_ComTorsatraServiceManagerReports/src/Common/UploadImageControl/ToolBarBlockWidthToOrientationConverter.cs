/*
 * One-way multi-binding converter that picks a toolbar orientation from three widths. It falls
 * back to Vertical whenever the inputs are missing, too few or not numeric, and ConvertBack is not
 * supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.UploadImageControl
{
    public class ToolBarBlockWidthToOrientationConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if ((values is null) || (!values.Any()) || (values.Length < 3))
            {
                return Orientation.Vertical;
            }

            // Any non-numeric element, such as an unset binding value, also yields Vertical.
            if (values.Any(value => !TypeHelper.IsNumeric(value.GetType())))
            {
                return Orientation.Vertical;
            }

            // 0 - ToolBar width
            // 1 - First block width
            // 2 - Total block width
            var toolBarWidth = System.Convert.ToDouble(values[0]);
            var firstBlockWidth = System.Convert.ToDouble(values[1]);
            var totalBlockWidth = System.Convert.ToDouble(values[2]);
            // Horizontal only when toolbar width plus first block width is still less than the
            // total block width. For example, 100 + 50 < 200 gives Horizontal, while 100 + 120 is
            // not below 200 and gives Vertical.
            return toolBarWidth + firstBlockWidth < totalBlockWidth ? Orientation.Horizontal : Orientation.Vertical;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
