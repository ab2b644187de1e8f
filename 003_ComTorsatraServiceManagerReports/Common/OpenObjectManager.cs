using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// Opens the reports' objects as cards, read-only or editable, one window per object.
    /// </summary>
    public class OpenObjectManager : DefaultOpenObjectManager
    {
        public static new OpenObjectManager Instance { get; } = new OpenObjectManager();
    }
}
