/*
 * Formats a range as "From – To", or as a single value when both ends are equal. A missing To is
 * printed as 0.
 */
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinMax
{
    public class MinMaxLinkedRangeConverter : LinkedRangeConverter
    {
        protected override string FormatRange(LinkedRange range, string precision)
        {
            if (range.From == range.To.GetValueOrDefault() && range.To != null)
                return range.From.ToString(precision);

            return range.From.ToString(precision) + " – " + range.To.GetValueOrDefault().ToString(precision);
        }
    }
}
