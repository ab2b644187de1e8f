namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// The report open in an explorer, as the actions see it.
    /// </summary>
    public interface IReportContext
    {
        /// <summary>
        /// Whether the report's rows may open as cards.
        /// </summary>
        bool IsOpenCardAllowed { get; }

        /// <summary>
        /// Loads the report again with its current filter, e.g. after an action changed its rows.
        /// </summary>
        void ReloadReport();
    }
}
