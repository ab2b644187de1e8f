using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice;

namespace Com.Torsatra.ServiceManager.ReportsBase.Selectors
{
    /// <summary>
    /// A yes/no choice in a filter, shown with the filter's own words for each side; nothing
    /// chosen means either.
    /// </summary>
    [Serializable]
    public class BooleanSelector : ICloneable, IChoiceValue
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

        IReadOnlyDictionary<object, string> IChoiceValue.Offered => new Dictionary<object, string> { { true, TrueText }, { false, FalseText } };

        IReadOnlyList<object> IChoiceValue.Chosen => Selected == null ? new object[0] : new object[] { Selected.Value };

        /// <summary>
        /// One side ticked is that side; both or none, either.
        /// </summary>
        void IChoiceValue.Choose(IReadOnlyList<object> values) => Selected = values.Count == 1 ? (bool)values[0] : (bool?)null;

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
