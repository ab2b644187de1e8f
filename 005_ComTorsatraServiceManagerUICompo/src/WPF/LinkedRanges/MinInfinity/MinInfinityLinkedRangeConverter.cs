/*
 * Range converter whose ranges may lack an upper bound. A range without To is shown as its From
 * followed by InfinityText, and parsing recognizes that suffix as an open upper bound.
 */
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using System;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinInfinity
{
    public class MinInfinityLinkedRangeConverter : LinkedRangeConverter
    {
        public MinInfinityLinkedRangeConverter()
        {
            InfinityText = "and more";
        }

        /// <summary>
        /// With precision "0", 5–5 gives "5", 5–10 gives "5 – 10", and 5 with no To gives "5 and
        /// more".
        /// </summary>
        protected override string FormatRange(LinkedRange range, string precision)
        {
            if (range.From == range.To.GetValueOrDefault() && range.To != null)
                return range.From.ToString(precision);
            if (range.To != null)
                return range.From.ToString(precision) + " – " + range.To.Value.ToString(precision);
            return range.From.ToString(precision) + " " + InfinityText;
        }
        protected override string[] ParseValue(string value)
        {
            // Text without the suffix is parsed by the base converter.
            if (!value.EndsWith(InfinityText))
                return base.ParseValue(value);
            // The suffix is cut off and the upper part is returned as null. For example, "5 and
            // more" yields "5 " and null.
            return new string[] { value.Substring(0, value.Length - InfinityText.Length), null };
        }

        public string InfinityText { get; set; }
    }
}
