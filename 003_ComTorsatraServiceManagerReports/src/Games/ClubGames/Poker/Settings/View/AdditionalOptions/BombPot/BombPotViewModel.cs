/*
 * Holds the bomb pot option of a poker table group: ante bounds, a hand count and period bound,
 * and a poker 3x4 flag. The flag is copied from BombPotOptionEnabledMessage. SetSettings loads
 * values, and GetBombPotSettings reads them back but returns null while the option is unticked.
 * Each max setter revalidates its paired min property, because the min rules compare against the
 * max. Antes must lie in 1–999, and hands and period in 1–99.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Common.CheckOption;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common.Messages;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Helpers;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.BombPot
{
    internal class BombPotViewModel : BasePokerTableGroupOptionViewModel
    {
        private int minBpAnte;
        private int maxBpAnte;
        private bool isPoker3X4;
        private int minBpHands;
        private int maxBpPeriod;

        public BombPotViewModel(IMessenger messenger)
            : base(messenger, PokerTableGroupOptionType.BombPot)
        {
            // A default of 1 sits at the bottom of every allowed range with min equal to max, so a
            // fresh view model passes validation.
            MinBPAnte = 1;
            MaxBPAnte = 1;
            MinBPHands = 1;
            MaxBPPeriod = 1;
            messenger.Register<BombPotOptionEnabledMessage>(this, OnBombPotOptionEnabled);
        }

        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_BOMB_POT;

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
                // Runs only on a real change. Example: with Min 5, lowering Max from 10 to 3 makes
                // MinBPAnte show its min-above-max error without the min field being edited.
                if (SetPropertyValue(ref maxBpAnte, value))
                {
                    Validate(nameof(MinBPAnte));
                }
            }
        }

        public bool IsPoker3X4
        {
            get => isPoker3X4;
            set => SetPropertyValue(ref isPoker3X4, value);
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
                    // Same pairing as the ante: the hands rule compares against the period, so the
                    // hands error must refresh when the period changes.
                    Validate(nameof(MinBPHands));
                }
            }
        }

        private void OnBombPotOptionEnabled(BombPotOptionEnabledMessage message)
        {
            // The base handler first updates the enabled state and unticks the option when it is
            // disabled; then the 3x4 flag is copied.
            OnOptionEnabledChanged(message);
            IsPoker3X4 = message.IsPoker3X4;
        }

        public void SetSettings(BombPotSettings bombPotSettings)
        {
            MinBPAnte = bombPotSettings.MinAnte;
            // Setting MaxBPAnte after MinBPAnte revalidates the min against the final max, so the
            // min error matches the loaded pair.
            MaxBPAnte = bombPotSettings.MaxAnte;
            MinBPHands = bombPotSettings.MinHands;
            MaxBPPeriod = bombPotSettings.MaxPeriod;
        }

        public BombPotSettings GetBombPotSettings()
        {
            if (!OptionChecked)
            {
                return null;
            }
            
            // The constructor takes max ante, min ante, max period, min hands, which is not the
            // order of the properties above.
            return new BombPotSettings(MaxBPAnte, MinBPAnte, MaxBPPeriod, MinBPHands);
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(MinBPAnte))
            {
                var minValue = MinBPAnte;
                // A range error and a min-above-max error can both be reported. Example: Min 1000
                // with Max 999 yields both messages.
                if (minValue is < 1 or > 999)
                {
                    yield return new ValidationError("Min bomb pot must be between 1 and 999");
                }

                if (MinBPAnte > MaxBPAnte)
                {
                    yield return new ValidationError("Min bomb pot must be less than max bomb pot");
                }
            }

            if (propertyName == nameof(MaxBPAnte))
            {
                var maxValue = MaxBPAnte;
                if (maxValue is < 1 or > 999)
                {
                    yield return new ValidationError("Max bomb pot must be between 1 and 999");
                }
            }

            if (propertyName == nameof(MinBPHands))
            {
                // Equal values pass here: MinBPHands 5 with MaxBPPeriod 5 is valid, while 6 with 5
                // is not.
                if (MinBPHands > MaxBPPeriod)
                {
                    yield return new ValidationError("Min period must be less or equal than max period");
                }

                var minHands = MinBPHands;
                if (minHands is < 1 or > 99)
                {
                    yield return new ValidationError("The value must be between 1 and 99");
                }
            }

            if (propertyName == nameof(MaxBPPeriod))
            {
                var maxPeriod = MaxBPPeriod;
                if (maxPeriod is < 1 or > 99)
                {
                    yield return new ValidationError("The value must be between 1 and 99");
                }
            }
        }
    }
}
