/*
 * Formats an IMoney's currency code and pocket code as strings.
 */
namespace Com.Torsatra.ServiceManager.BizLogic
{
    public interface IMoneyExportFormatter
    {
        string FormatCurrencyCode(IMoney money);

        string FormatPocketCode(IMoney money);
    }
}
