/*
 * Editable windfall grid row holding a prize pool, a probability and three place percentages. A
 * read-only Total is recomputed from the three percentages. Validation runs per property name:
 * first place must be nonzero, the percentages must not rise from first to third, and Total must
 * equal 100.
 */
using System.Collections.Generic;

using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Windfall.View
{
    public class WindfallPayoutStructureItemViewModel : BaseValidateViewModel
    {
        private decimal prizePool;

        public decimal PrizePool
        {
            get => prizePool;
            set => SetPropertyValue(ref prizePool, value);
        }

        private decimal probability;

        public decimal Probability
        {
            get => probability;
            set => SetPropertyValue(ref probability, value);
        }

        private decimal firstPlacePercents;

        public decimal FirstPlacePercents
        {
            get => firstPlacePercents;
            set
            {
                // Total is recomputed only when SetPropertyValue reports true for this assignment.
                // The same pattern is used for the second and third place setters.
                if (SetPropertyValue(ref firstPlacePercents, value))
                    UpdateTotal();
            }
        }

        private decimal secondPlacePercents;

        public decimal SecondPlacePercents
        {
            get => secondPlacePercents;
            set
            {
                if (SetPropertyValue(ref secondPlacePercents, value))
                    UpdateTotal();
            }
        }

        private decimal thirdPlacePercents;

        public decimal ThirdPlacePercents
        {
            get => thirdPlacePercents;
            set
            {
                if (SetPropertyValue(ref thirdPlacePercents, value))
                    UpdateTotal();
            }
        }

        private decimal total;

        public decimal Total
        {
            get => total;
            // The setter is private, so Total changes only through UpdateTotal and raises its own
            // notification, which triggers the Total validation.
            private set => SetPropertyValue(ref total, value);
        }

        private void UpdateTotal()
        {
            // For example, 50 + 30 + 20 gives 100 and passes validation, while 50 + 30 + 10 gives
            // 90 and fails.
            Total = FirstPlacePercents + SecondPlacePercents + ThirdPlacePercents;
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Only exactly zero triggers this error.
            if (propertyName == nameof(FirstPlacePercents) && FirstPlacePercents == decimal.Zero)
            {
                yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE, false);
            }

            // This check is skipped while first place is zero, so that case reports only the zero
            // error. For example, first 40 and second 50 raises it.
            if (propertyName == nameof(SecondPlacePercents) && FirstPlacePercents != decimal.Zero &&
                SecondPlacePercents > FirstPlacePercents)
            {
                yield return new ValidationError(
                    "Prize for the 1st place must be greater than or equal to prize for the 2nd place", false);
            }
            
            // Checked when either the second or the third place changes.
            if ((propertyName == nameof(SecondPlacePercents) || propertyName == nameof(ThirdPlacePercents)) &&
                ThirdPlacePercents > SecondPlacePercents)
            {
                yield return new ValidationError(
                    "Prize for the 2nd place must be greater than or equal to prize for the 3rd place", false);
            }

            // Uses an exact decimal comparison, so a total of 99.99 is reported as an error.
            if (propertyName == nameof(Total) && Total != 100)
            {
                yield return new ValidationError("The sum of prizes must be equal to 100%", false);
            }
        }
    }
}
