namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// An action that every administrator may run: as a report's default action it runs without a
    /// permission check.
    /// </summary>
    public abstract class SpecialAction : ActionBase
    {
    }
}
