using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// One wallet's table of multipliers by threshold (table stake or buy-in) on the wire.
    /// </summary>
    [Serializable]
    public class TPointsMultipliers : TBaseTransportObject
    {
        public TThresholdMultiplier[] multipliers;

        public TGuid wallet;
    }

    /// <summary>
    /// A multiplier that applies from its threshold on.
    /// </summary>
    [Serializable]
    public class TThresholdMultiplier : TBaseTransportObject
    {
        public TDecimal threshold;

        public TDecimal multiplier;
    }
}
