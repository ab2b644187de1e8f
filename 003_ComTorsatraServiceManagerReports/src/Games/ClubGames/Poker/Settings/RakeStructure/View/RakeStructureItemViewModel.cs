/*
 * Holds one editable row of a rake structure: a range plus rake, per-pot and max-rake amounts.
 * Init copies a BLRakeSettings into the row and Save builds a new BLRakeSettings from it.
 * ValidateProperty keeps the base range checks and adds per-field amount checks.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure.View
{
    internal class RakeStructureItemViewModel : LinkedRangeItemViewModel
    {
        private decimal rake;
        private decimal perPot;
        private decimal maxRake;

        public decimal Rake
        {
            get => rake;
            set { SetPropertyValue(ref rake, value); }
        }

        public decimal PerPot
        {
            get => perPot;
            set { SetPropertyValue(ref perPot, value); }
        }

        public decimal MaxRake
        {
            get => maxRake;
            set { SetPropertyValue(ref maxRake, value); }
        }

        public void Init(BLRakeSettings rakeSettings)
        {
            // A missing From becomes 0 and a To below zero becomes 10, so a row loaded with From
            // null and To -1 shows the range 0 to 10.
            Range = new BizLogic.LinkedRanges.LinkedRange(rakeSettings.Range.From ?? 0, rakeSettings.Range.To >= 0 ? rakeSettings.Range.To : 10);
            Rake = rakeSettings.Rake;
            PerPot = rakeSettings.PerPot;
            MaxRake = rakeSettings.MaxRake;
        }

        public BLRakeSettings Save()
        {
            // From is cast to int, and an open upper bound is saved as 10, so a row ranging from 5
            // with no To is saved as 5 to 10.
            return new BLRakeSettings(new BLIntRangeFilter((int)Range.From, Range.To.HasValue ? (int?)Range.To.GetValueOrDefault() : 10), Rake, PerPot, MaxRake);
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // The base range errors come first, then the amount errors below.
            foreach (var error in base.ValidateProperty(propertyName))
            {
                yield return error;
            }

            // A zero rake counts as not entered.
            if (propertyName == nameof(Rake) && Rake == decimal.Zero)
            {
                yield return new ValidationError(nameof(Rake) + Resources.CANT_BE_EMPTY, false);
            }

            // These comparisons run only when PerPot itself is validated, so changing Rake alone
            // does not recheck them; for example, Rake 3 and PerPot 2 gives the second error.
            if (propertyName == nameof(PerPot))
            {
                if (PerPot == decimal.Zero)
                {
                    yield return new ValidationError("Per Pot" + Resources.CANT_BE_EMPTY, false);
                }
                if(PerPot < Rake)
                {
                    yield return new ValidationError("Per Pot must be greater or equals than " + nameof(Rake), false);
                }
            }

            // Like PerPot, MaxRake must be non-zero and at least Rake, and it is checked only when
            // MaxRake is validated.
            if (propertyName == nameof(MaxRake))
            {
                if (MaxRake == decimal.Zero)
                {
                    yield return new ValidationError("Max Rake" + Resources.CANT_BE_EMPTY, false);
                }
                if(MaxRake < Rake)
                {
                    yield return new ValidationError("Max Rake must be greater or equals than " + nameof(Rake), false);
                }
            }
        }
    }
}
