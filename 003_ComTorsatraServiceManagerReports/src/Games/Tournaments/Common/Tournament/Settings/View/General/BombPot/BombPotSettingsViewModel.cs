/*
 * Holds the four bomb pot limits of a tournament settings form and checks them only while the bomb
 * pot option is checked. Each max setter, on a real change, revalidates its paired min property,
 * because the min checks are the ones that compare against the max. SetOptionChecked stores the
 * flag that gates all validation and rechecks the Hold'em rule. SetSettings and GetBombPotSettings
 * copy the values in from and out to a BombPotSettings object, and the constructor starts every
 * value at 1.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BombPot
{
    #region Usings

    using System.Collections.Generic;

    using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common;
    using Com.Torsatra.ServiceManager.UIComponents.WPF;
    using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

    #endregion

    internal class BombPotSettingsViewModel : BaseValidateViewModel
    {
        #region Fields

        private int minBpAnte;
        private int maxBpAnte;
        private bool isHoldemGameType;
        /// <summary>
        /// Gates every check in ValidateProperty; it changes only through SetOptionChecked, so it
        /// is false until that is first called.
        /// </summary>
        private bool optionChecked;
        private int minBpHands;
        private int maxBpPeriod;

        #endregion

        #region Constructors

        public BombPotSettingsViewModel()
        {
            SetDefaultSettings();
        }

        #endregion

        #region Public Properties

        public int MinBPAnte
        {
            get => minBpAnte;
            set => SetPropertyValue(ref minBpAnte, value);
        }

        public int MaxBPAnte
        {
            get => maxBpAnte;
            set
            {
                // SetPropertyValue returns true only here when the value changes, so an unchanged
                // max does not trigger revalidation.
                if (SetPropertyValue(ref maxBpAnte, value))
                {
                    // Revalidates the min because the min-above-max check lives under MinBPAnte;
                    // without it, an error such as min 5 above max 3 would stay shown after max is
                    // raised to 5.
                    Validate(nameof(MinBPAnte));
                }
            }
        }

        public int MinBPHands
        {
            get => minBpHands;
            set => SetPropertyValue(ref minBpHands, value);
        }

        public int MaxBPPeriod
        {
            get => maxBpPeriod;
            set
            {
                if (SetPropertyValue(ref maxBpPeriod, value))
                {
                    // Same pairing as the ante: the min-above-max check for periods runs under
                    // MinBPHands, so that error has to be refreshed from here.
                    Validate(nameof(MinBPHands));
                }
            }
        }

        public bool IsHoldemGameType
        {
            get => isHoldemGameType;
            set => SetPropertyValue(ref isHoldemGameType, value);
        }

        #endregion

        #region Overrides of BaseValidateViewModel

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // With the option unchecked no property reports errors, whatever its value.
            if (!optionChecked)
            {
                yield break;
            }

            if (propertyName == nameof(IsHoldemGameType) && !IsHoldemGameType)
            {
                yield return new ValidationError("Allowed for Hold'em games only");
            }

            if (propertyName == nameof(MinBPAnte))
            {
                if (MinBPAnte is < 1 or > 999)
                {
                    yield return new ValidationError("Min bomb pot must be between 1 and 999");
                }

                // Equal values pass: min 3 with max 3 gives no error, while min 5 with max 3 does.
                // Min 1000 with max 999 yields both the range error and this one.
                if (MinBPAnte > MaxBPAnte)
                {
                    yield return new ValidationError("Min bomb pot must be less than max bomb pot");
                }
            }

            if (propertyName == nameof(MaxBPAnte))
            {
                if (MaxBPAnte is < 1 or > 999)
                {
                    yield return new ValidationError("Max bomb pot must be between 1 and 999");
                }
            }

            if (propertyName == nameof(MinBPHands))
            {
                // Checked before the range, so min 0 with max 5 yields only the range error, while
                // min 100 with max 99 yields both errors.
                if (MinBPHands > MaxBPPeriod)
                {
                    yield return new ValidationError("Min period must be less or equal than max period");
                }

                if (MinBPHands is < 1 or > 99)
                {
                    yield return new ValidationError("The value must be between 1 and 99");
                }
            }

            if (propertyName == nameof(MaxBPPeriod))
            {
                if (MaxBPPeriod is < 1 or > 99)
                {
                    yield return new ValidationError("The value must be between 1 and 99");
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Setting every value to 1 keeps min equal to max, so no order error can arise from the
        /// defaults.
        /// </summary>
        public void SetDefaultSettings()
        {
            MinBPAnte = 1;
            MaxBPAnte = 1;
            MinBPHands = 1;
            MaxBPPeriod = 1;
        }

        public void SetSettings(BombPotSettings settings)
        {
            // A null settings object leaves the current values as they are.
            if (settings == null)
            {
                return;
            }

            // Min is assigned before max, so its order check first compares against the old max;
            // the MaxBPAnte setter then revalidates min against the new value.
            MinBPAnte = settings.MinAnte;
            MaxBPAnte = settings.MaxAnte;
            MinBPHands = settings.MinHands;
            MaxBPPeriod = settings.MaxPeriod;
        }

        public BombPotSettings GetBombPotSettings()
        {
            // Arguments are passed as max ante, min ante, max period, min hands; keep this order
            // in step with the BombPotSettings constructor.
            return new BombPotSettings(MaxBPAnte, MinBPAnte, MaxBPPeriod, MinBPHands);
        }

        public void SetOptionChecked(bool optionChecked)
        {
            this.optionChecked = optionChecked;
            // Only the Hold'em rule is revalidated here; the ante and period fields are not
            // rechecked when the option is toggled.
            Validate(nameof(IsHoldemGameType));
        }

        #endregion
    }
}
