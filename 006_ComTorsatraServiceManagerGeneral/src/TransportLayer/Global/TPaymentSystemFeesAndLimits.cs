using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The fee a payment system takes from players for one operation in one currency: a percent of
    /// the amount plus a fixed amount.
    /// </summary>
    [Serializable]
    public class TPaymentSystemFee : TBaseTransportObject
    {
        public string currency;

        public TDecimal percent;

        public TDecimal fixedAmount;
    }

    /// <summary>
    /// The smallest and largest amount of one deposit or cashout in one currency.
    /// </summary>
    [Serializable]
    public class TPaymentSystemLimit : TBaseTransportObject
    {
        public string currency;

        public TDecimal minimum;

        public TDecimal maximum;
    }
}
