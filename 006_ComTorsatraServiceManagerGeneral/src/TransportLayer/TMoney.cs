using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// An amount of money on the wire: the amount and the wallet (currency) it is in.
    /// </summary>
    [Serializable]
    public class TMoney : TBaseTransportObject
    {
        public TDecimal value;

        public TGuid walletType;
    }
}
