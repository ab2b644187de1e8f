using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// Formats durations as text. The old format is TimeSpan's own ("1.02:03:00"); the new one
    /// names the days and shows hours and minutes ("1d 02:03", or "02:03" under a day).
    /// </summary>
    public class TimeSpanFormatProvider : IFormatProvider, ICustomFormatter
    {
        public TimeSpanFormatProvider(bool isOldFormat)
        {
            IsOldFormat = isOldFormat;
        }

        public bool IsOldFormat { get; }

        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        /// <summary>
        /// Values other than TimeSpan are formatted as usual.
        /// </summary>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (!(arg is TimeSpan timeSpan))
            {
                return arg is IFormattable formattable
                    ? formattable.ToString(format, null)
                    : arg?.ToString() ?? string.Empty;
            }

            if (IsOldFormat)
            {
                return timeSpan.ToString();
            }

            var sign = timeSpan < TimeSpan.Zero ? "-" : string.Empty;
            var duration = timeSpan.Duration();
            var time = $"{duration.Hours:00}:{duration.Minutes:00}";
            return duration.Days > 0 ? $"{sign}{duration.Days}d {time}" : sign + time;
        }
    }
}
