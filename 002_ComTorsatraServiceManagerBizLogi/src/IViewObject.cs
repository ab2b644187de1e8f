/*
 * View object giving property-name lists for top, order and bottom placement, plus its server.
 */
using Com.Torsatra.ServiceManager.BaseUI;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    public interface IViewObject
    {
        string[] GetCommonTopProperties();
     
        string[] GetOrderProperties();
      
        string[] GetCommonBottomProperties();

        IServer Server { get; }
    }
}
