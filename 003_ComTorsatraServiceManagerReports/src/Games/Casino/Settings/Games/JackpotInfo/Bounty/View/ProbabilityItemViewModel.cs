/*
 * Holds one editable probability and reports an error for it when the value is zero or greater
 * than 100.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View {
    internal abstract class ProbabilityItemViewModel : BaseValidateViewModel {
        private decimal probability;

        /// <summary>
        /// The initial value is written straight to the field, so it does not go through
        /// SetPropertyValue.
        /// </summary>
        protected ProbabilityItemViewModel(decimal probability) {
            this.probability = probability;
        }

        public decimal Probability {
            get { return probability; }
            set { SetPropertyValue(ref probability, value); }
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName) {
            if (propertyName == nameof(Probability)) {
                if (Probability == decimal.Zero) {
                    yield return new ValidationError("The value must be greater than 0", false);
                }

                // The upper bound is inclusive: 100 passes, while 100.01 yields this error.
                if (Probability > 100.0m) {
                    yield return new ValidationError("The value must be less than or equal to 100", false);
                }
            }
        }
    }
}
