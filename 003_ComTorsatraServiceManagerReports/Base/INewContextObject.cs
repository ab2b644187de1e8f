using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Base
{
    /// <summary>
    /// A row that opens in the context of another object (such as its player) rather than as
    /// itself; ContextId is that object's id.
    /// </summary>
    public interface INewContextObject
    {
        BLGUID ContextId { get; }
    }
}
