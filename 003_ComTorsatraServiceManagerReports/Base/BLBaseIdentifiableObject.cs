using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Base
{
    /// <summary>
    /// An object the server knows by its guid, built from its transport.
    /// </summary>
    public abstract class BLBaseIdentifiableObject<T>
        where T : TIdentifiableTransportObject
    {
        protected BLBaseIdentifiableObject(T transport)
        {
            Guid = transport.guid.GetBaseGUID();
        }

        public BLBaseGUID Guid { get; }
    }
}
