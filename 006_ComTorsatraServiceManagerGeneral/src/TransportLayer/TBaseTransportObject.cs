using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The base of every object that travels between the client and the server.
    /// </summary>
    [Serializable]
    public abstract class TBaseTransportObject
    {
    }
}
