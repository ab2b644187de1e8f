using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// An adjustment of a balance: the amount, the comment, who made it and when.
    /// </summary>
    [Serializable]
    public abstract class TBaseAdjustment : TIdentifiableTransportObject
    {
        public TMoney amount;

        public string comment;

        public string initiator;

        public DateTime? date;
    }
}
