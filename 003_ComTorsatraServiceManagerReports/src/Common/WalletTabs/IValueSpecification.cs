/*
 * Contract for a rule that accepts or rejects a decimal value and supplies the text explaining a
 * rejection.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs
{
    public interface IValueSpecification
    {
        bool IsValid(decimal value);
        string ErrorText { get; }
    }
}
