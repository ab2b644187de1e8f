using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter
{
    /// <summary>
    /// Gives a filter field a choice among the server's general wallets (currencies), a
    /// WalletGroupedSingleSelector or a WalletGroupedMultiSelector by the field's type. With
    /// userPreferred a single choice may also be each user's own preferred currency.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class GeneralCurrencySelectorAttribute : FilterSelectorAttribute
    {
        public GeneralCurrencySelectorAttribute(bool userPreferred)
        {
            UserPreferred = userPreferred;
        }

        public bool UserPreferred { get; }

        public override object CreateSelector(Type fieldType, IServer server)
        {
            if (fieldType == typeof(WalletGroupedMultiSelector))
            {
                return new WalletGroupedMultiSelector(server);
            }

            return new WalletGroupedSingleSelector(server, UserPreferred);
        }
    }
}
