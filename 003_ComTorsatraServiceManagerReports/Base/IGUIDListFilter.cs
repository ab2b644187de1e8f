using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Base
{
    /// <summary>
    /// A filter that another report or an explorer narrows to particular objects by their ids.
    /// </summary>
    public interface IGUIDListFilter
    {
        BLGUIDList Ids { get; set; }
    }
}
