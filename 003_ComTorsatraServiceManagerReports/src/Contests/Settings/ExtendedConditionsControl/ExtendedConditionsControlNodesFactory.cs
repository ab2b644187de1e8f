using Com.Torsatra.ServiceManager.Reports.Reports.Common.Conditions.WPF.ConditionTypeConverters;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Data.Filtering.Helpers;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.ExtendedConditionsControl
{
    /// <summary>
    /// Creates the rows of an extended conditions list: an empty condition with the data a
    /// subclass edits with it.
    /// </summary>
    public abstract class ExtendedConditionsControlNodesFactory : INodesFactory
    {
        protected ExtendedConditionsControlNodesFactory(BaseConditionTypeConverter currencyConverter)
        {
            CurrencyConverter = currencyConverter;
        }

        public BaseConditionTypeConverter CurrencyConverter { get; }

        public ExtendedCondition CreateCondition()
        {
            return new ExtendedCondition(string.Empty, CreateExtendedData());
        }

        protected abstract BaseViewModel CreateExtendedData();
    }
}
