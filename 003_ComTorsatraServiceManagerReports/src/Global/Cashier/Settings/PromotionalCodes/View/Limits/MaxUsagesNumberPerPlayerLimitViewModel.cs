/*
 * Checks the per-player usage limit against the total usage limit held in another view model. The
 * messenger triggers revalidation when the total changes, so an error can appear or clear without
 * the user touching this field.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits
{
    /// <summary>
    /// The limit of one player's usages of the code; it may not exceed the overall limit where that is on.
    /// </summary>
    public class MaxUsagesNumberPerPlayerLimitViewModel : NumberLimitViewModel
    {
        private readonly MaxUsagesNumberLimitViewModel maxUsagesNumberViewModel;

        public MaxUsagesNumberPerPlayerLimitViewModel(MaxUsagesNumberLimitViewModel maxUsagesNumberViewModel, IMessenger messenger)
        {
            this.maxUsagesNumberViewModel = maxUsagesNumberViewModel;
            // Revalidates Value on every MaxUsagesNumberChangedMessage; this view model is the
            // registration's recipient.
            messenger.Register<MaxUsagesNumberChangedMessage>(this, message => Validate(nameof(Value)));
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Applies only when both limits are checked. For example, 5 per player against 3 in
            // total is an error, 3 against 3 is not, and no total limit means no error.
            if (propertyName == nameof(Value) && IsChecked && maxUsagesNumberViewModel.IsChecked && Value > maxUsagesNumberViewModel.Value)
            {
                yield return new ValidationError("Usages per player can't exceed the total usages", false);
            }
        }
    }
}
