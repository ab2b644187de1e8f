namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.ExtendedConditionsControl
{
    /// <summary>
    /// An entry of the formula parameters menu: its caption and the text it puts into a condition.
    /// </summary>
    public interface IMenuItem
    {
        string Header { get; }

        string Formula { get; }
    }
}
