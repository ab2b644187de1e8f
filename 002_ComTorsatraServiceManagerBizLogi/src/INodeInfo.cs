/*
 * Gives node info text and copies server info to the clipboard.
 */
namespace Com.Torsatra.ServiceManager.BizLogic
{
    public interface INodeInfo
    {
        string NodeInfo { get; }

        void CopyServerInfoToClipboard();
    }
}
