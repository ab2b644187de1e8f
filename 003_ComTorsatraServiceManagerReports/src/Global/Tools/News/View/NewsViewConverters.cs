using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Constants;
using NodaTime;
using NodaTime.Text;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.View
{
    /// <summary>
    /// Shows a local date and time as "yyyy-MM-dd HH:mm" and reads it back; text that is no such
    /// date leaves the value as it is.
    /// </summary>
    public class LocalDateTimeTextConverter : IValueConverter
    {
        private static readonly LocalDateTimePattern Pattern = LocalDateTimePattern.CreateWithInvariantCulture("yyyy-MM-dd HH:mm");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is LocalDateTime dateTime ? Pattern.Format(dateTime) : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = Pattern.Parse(value as string ?? string.Empty);
            return result.Success ? result.Value : Binding.DoNothing;
        }
    }

    /// <summary>
    /// Shows a time of day as "HH:mm" and reads it back; other text leaves the value as it is.
    /// </summary>
    public class LocalTimeTextConverter : IValueConverter
    {
        private static readonly LocalTimePattern Pattern = LocalTimePattern.CreateWithInvariantCulture("HH:mm");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is LocalTime time ? Pattern.Format(time) : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = Pattern.Parse(value as string ?? string.Empty);
            return result.Success ? result.Value : Binding.DoNothing;
        }
    }

    /// <summary>
    /// Shows days of the week by their short names ("Mon, Fri") and reads such a list back; unknown
    /// names are left out.
    /// </summary>
    public class WeekDaysTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var days = value as IEnumerable<DayOfWeek> ?? new DayOfWeek[0];
            return string.Join(", ", DateTimeConstants.WeekDayNames.Where(name => days.Contains(name.DayOfWeek)).Select(name => name.ShortName));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var names = (value as string ?? string.Empty).Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return DateTimeConstants.WeekDayNames
                .Where(name => names.Any(text => string.Equals(text, name.ShortName, StringComparison.OrdinalIgnoreCase)))
                .Select(name => name.DayOfWeek)
                .ToList();
        }
    }
}
