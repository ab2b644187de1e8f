using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Currencies;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits
{
    /// <summary>
    /// The least deposit, per currency code, that lets a player use the code.
    /// </summary>
    public class MinDepositLimitViewModel : LimitViewModel
    {
        private CurrenciesBean bean;

        /// <summary>
        /// The currencies the amounts may be given in.
        /// </summary>
        public CurrenciesBean Bean
        {
            get => bean;
            set => SetPropertyValue(ref bean, value);
        }

        private Dictionary<string, decimal> value;

        public Dictionary<string, decimal> Value
        {
            get => value;
            set => SetPropertyValue(ref this.value, value);
        }

        public void SetOldValue(Dictionary<string, decimal> oldValue)
        {
            var current = IsChecked ? Value : null;
            IsChanged = !(current ?? new Dictionary<string, decimal>()).OrderBy(pair => pair.Key)
                .SequenceEqual((oldValue ?? new Dictionary<string, decimal>()).OrderBy(pair => pair.Key));
        }
    }
}
