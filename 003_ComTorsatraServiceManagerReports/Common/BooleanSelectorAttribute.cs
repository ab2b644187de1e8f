using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// Gives a filter field (a BooleanSelector) its words for yes and no; it starts with nothing
    /// chosen.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BooleanSelectorAttribute : FilterSelectorAttribute
    {
        public BooleanSelectorAttribute(string trueText, string falseText)
        {
            TrueText = trueText;
            FalseText = falseText;
        }

        public string TrueText { get; }

        public string FalseText { get; }

        public override object CreateSelector(Type fieldType, IServer server)
        {
            return new BooleanSelector(TrueText, FalseText);
        }
    }
}
