using Com.Torsatra.ServiceManager.BaseUI;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// A view object that also supplies a caption for reports.
    /// </summary>
    public interface IReportObject : IViewObject
    {
        string GetCaption();

        /// <summary>
        /// The object's id as text, the value of the report's "GuidString" column.
        /// </summary>
        string GuidString { get; }
    }
}
