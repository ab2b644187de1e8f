using System;
using System.Globalization;

namespace Com.Torsatra.ServiceManager.Reports.Common.FindObjects
{
    /// <summary>
    /// Writes the start of a found tournament as "05 Mar 14:30"; other values as they are.
    /// </summary>
    public class FoundTournamentDateFormatProvider : IFormatProvider, ICustomFormatter
    {
        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg is DateTime date)
            {
                return date.ToString("dd MMM HH:mm", CultureInfo.InvariantCulture);
            }

            return arg is IFormattable formattable ? formattable.ToString(format, CultureInfo.CurrentCulture) : arg?.ToString() ?? string.Empty;
        }
    }
}
