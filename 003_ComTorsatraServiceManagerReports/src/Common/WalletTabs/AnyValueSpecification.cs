/*
 * Accepts every decimal value with an empty error text, serving as the no-constraint
 * specification.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs
{
    public class AnyValueSpecification : IValueSpecification
    {
        public bool IsValid(decimal value)
        {
            return true;
        }
        public string ErrorText => string.Empty;
    }
}
