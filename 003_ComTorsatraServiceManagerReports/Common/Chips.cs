using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// An amount of chips (a stake or a buy-in), sent to the server as a number.
    /// </summary>
    public struct Chips
    {
        public Chips(decimal value)
        {
            Value = value;
        }

        public decimal Value { get; }

        /// <summary>
        /// The amount on the wire.
        /// </summary>
        public TDecimal CreateTransport()
        {
            return TLConverter.PrepareDecimal(Value);
        }
    }
}
