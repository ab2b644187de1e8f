/*
 * Object that names its default explorer as a string.
 */
namespace Com.Torsatra.ServiceManager.BizLogic.Interfaces
{
    public interface IExplorable
    {
        string DefaultExplorer { get; }
    }
}
