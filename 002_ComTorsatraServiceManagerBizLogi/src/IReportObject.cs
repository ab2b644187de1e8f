using Com.Torsatra.ServiceManager.BaseUI;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// A view object that also supplies a caption for reports.
    /// </summary>
    public interface IReportObject : IViewObject
    {
        string GetCaption();
    }
}
