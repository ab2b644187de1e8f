/*
 * Holds a currency code in a private field, exposed through a plain get/set property.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Casino
{
    class JackpotBean
    {
        // On form
        string currencyCode;

        public string CurrencyCode { get => currencyCode; set => currencyCode = value; }
    }
}
