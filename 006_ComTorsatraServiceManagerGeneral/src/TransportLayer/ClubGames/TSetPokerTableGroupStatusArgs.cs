using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// Enables (active) or disables the poker table groups, or the boost pools when boost is set,
    /// with the ids.
    /// </summary>
    [Serializable]
    public class TSetPokerTableGroupStatusArgs : TBaseTransportObject
    {
        public bool active;

        public bool boost;

        public TGuid[] ids;
    }
}
