using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.BaseUI.Formatters
{
    /// <summary>
    /// Turns a whole report object into something to show, such as its row colour.
    /// </summary>
    public interface IObjectFormatter<out T>
    {
        T Format(BLBase obj);
    }
}
