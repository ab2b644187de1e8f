using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A transport of an object the server knows by its guid, such as a report row.
    /// </summary>
    [Serializable]
    public abstract class TIdentifiableTransportObject : TBaseTransportObject
    {
        public TGuid guid;
    }
}
