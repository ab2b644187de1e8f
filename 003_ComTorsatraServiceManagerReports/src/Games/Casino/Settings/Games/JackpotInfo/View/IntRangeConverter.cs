using System;
using System.Globalization;
using System.Windows.Data;
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.View;

/// <summary>
/// Shows a LinkedRange as "from–to", as one number when both ends are equal, or as "from+" when To
/// is null.
/// </summary>
public class IntRangeConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var linkedRange = (LinkedRange)value;
        if (linkedRange == null)
        {
            return string.Empty;
        }

        if (linkedRange.From == linkedRange.To)
        {
            return linkedRange.From.ToString("N0");
        }

        if (linkedRange.To != null)
        {
            // N0 uses the thread's current culture, not the culture argument. Under en-US, 1000 to
            // 5000 shows as "1,000–5,000".
            return $"{linkedRange.From:N0}–{linkedRange.To:N0}";
        }

        return $"{linkedRange.From:N0}+";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null)
        {
            return null;
        }

        // Both a hyphen and an en dash are accepted as the separator; a trailing plus, as Convert
        // writes for an open-ended range, leaves To empty.
        var text = value.ToString();
        var ranges = text.TrimEnd('+').Split(new[] { '-', '–' }, StringSplitOptions.RemoveEmptyEntries);
        if (ranges.Length is < 1 or > 2)
        {
            return null;
        }

        // Group separators of the current culture are accepted, matching the N0 output of Convert.
        var parsedFrom = int.TryParse(ranges[0], NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out var from);
        if (ranges.Length == 1)
        {
            if (parsedFrom)
            {
                return text.EndsWith("+") ? new LinkedRange(from, null) : new LinkedRange(from);
            }
        }
        else
        {
            var parsedTo = int.TryParse(ranges[1], NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out var to);
            if (parsedFrom && parsedTo)
            {
                return new LinkedRange(from, to);
            }
        }

        // One number, two numbers, or null if any part fails to parse.
        return null;
    }
}
