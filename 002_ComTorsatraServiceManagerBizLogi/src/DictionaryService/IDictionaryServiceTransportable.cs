/*
 * Anything that can build a TEntityItemArgs transport for the dictionary service.
 */
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.BizLogic.DictionaryService
{
    public interface IDictionaryServiceTransportable
    {
        TEntityItemArgs CreateTransport();
    }
}
