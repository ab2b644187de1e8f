namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators
{
    /// <summary>
    /// The saved layout of a report view, kept while the report is open.
    /// </summary>
    public interface IStoreLayout
    {
    }
}
