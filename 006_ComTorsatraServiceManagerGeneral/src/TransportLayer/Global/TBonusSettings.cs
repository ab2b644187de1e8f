using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The base of the bonus settings a promotion, a mission or a contest prize pays, on the wire.
    /// </summary>
    [Serializable]
    public abstract class TBaseBonusSetting : TBaseTransportObject
    {
    }
}
