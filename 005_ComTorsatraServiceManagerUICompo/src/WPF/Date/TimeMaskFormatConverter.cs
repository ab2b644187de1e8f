/*
 * Multi-binding converter that formats a DateTime, taken from the first bound value, with a format
 * string from the second, and returns null when either is missing or of the wrong type.
 */
using System;
using System.Windows.Data;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Date
{
    public class TimeMaskFormatConverter : IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null || values.Length < 2)
            {
                return null;
            }

            DateTime value;
            var valueRaw = values[0];
            if (valueRaw is DateTime)
            {
                value = (DateTime)valueRaw;
            }
            else
            {
                return null;
            }

            var mask = values[1] as string;
            if (mask == null)
            {
                return null;
            }

            // Formats with the current thread culture; the culture argument is not used.
            return value.ToString(mask);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; reading a value back always throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
