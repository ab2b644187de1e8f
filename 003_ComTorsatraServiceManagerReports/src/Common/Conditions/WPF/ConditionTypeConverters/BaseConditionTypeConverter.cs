namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Conditions.WPF.ConditionTypeConverters
{
    /// <summary>
    /// Converts the values of one kind of condition operand (e.g. amounts in the default
    /// currency) between the condition text and the editor.
    /// </summary>
    public abstract class BaseConditionTypeConverter
    {
    }
}
