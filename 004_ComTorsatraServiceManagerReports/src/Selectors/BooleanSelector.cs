using System;

namespace Com.Torsatra.ServiceManager.ReportsBase.Selectors
{
    /// <summary>
    /// A yes/no choice in a filter, shown with the filter's own words for each side; nothing
    /// chosen means either.
    /// </summary>
    [Serializable]
    public class BooleanSelector : ICloneable
    {
        public BooleanSelector(string trueText, string falseText)
        {
            TrueText = trueText;
            FalseText = falseText;
        }

        public string TrueText { get; }

        public string FalseText { get; }

        /// <summary>
        /// The chosen side; null for either.
        /// </summary>
        public bool? Selected { get; set; }

        public object Clone()
        {
            return new BooleanSelector(TrueText, FalseText) { Selected = Selected };
        }

        public override string ToString()
        {
            return Selected == null ? string.Empty : Selected.Value ? TrueText : FalseText;
        }
    }
}
