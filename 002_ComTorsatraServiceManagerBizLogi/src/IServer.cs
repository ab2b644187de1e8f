/*
 * Server with a name and URL; GUIDDictionary puts ServerName in its error log.
 */
namespace Com.Torsatra.ServiceManager.BizLogic
{
    public interface IServer
    {
        string ServerName { get; }

        string Url { get; }
        
    }
}
