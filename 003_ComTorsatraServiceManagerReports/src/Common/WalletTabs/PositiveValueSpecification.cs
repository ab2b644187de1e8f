/*
 * Accepts only values strictly above zero, so zero and negatives fail with a fixed message.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs
{
    public class PositiveValueSpecification : IValueSpecification
    {
        public bool IsValid(decimal value)
        {
            return value > 0;
        }
        public string ErrorText => "Value must be positive";
    }
}
