/*
 * Edits a promotional code's expiration date and tracks whether it differs from the stored one.
 */
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits
{
    /// <summary>
    /// The date after which the code can't be used.
    /// </summary>
    public class ExpirationDateViewModel : LimitViewModel
    {
        /// <summary>
        /// A new limit defaults to one month from today.
        /// </summary>
        private DateTime value = DateTime.Today.AddMonths(1);

        public DateTime Value
        {
            get => value;
            set => SetPropertyValue(ref this.value, value);
        }

        public void SetOldValue(DateTime? oldValue)
        {
            // An unchecked limit counts as no date. For example, unchecked against a stored null
            // date is unchanged, but checked against null is changed.
            IsChanged = (IsChecked ? Value : default(DateTime?)) != oldValue;
        }
    }
}
