namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// An amount in one currency, named by its currency code.
    /// </summary>
    public class CurrencyMoney
    {
        public CurrencyMoney(string currency, decimal amount)
        {
            Currency = currency;
            Amount = amount;
        }

        public string Currency { get; }

        public decimal Amount { get; }
    }
}
