namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Conditions
{
    /// <summary>
    /// What a conditions editor is given by its owner besides the conditions themselves.
    /// </summary>
    public class ConditionsData
    {
    }
}
