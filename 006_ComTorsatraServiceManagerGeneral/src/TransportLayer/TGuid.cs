using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// An object id on the wire.
    /// </summary>
    [Serializable]
    public class TGuid : TBaseTransportObject
    {
        public string value;
    }
}
