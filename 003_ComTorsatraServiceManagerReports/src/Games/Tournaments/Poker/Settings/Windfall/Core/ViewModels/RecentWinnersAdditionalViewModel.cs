/*
 * Keeps the recent winners option of a Windfall setting as a single count that is checked, loaded
 * and saved through the base option workflow. When the option is checked, the count is written to
 * ShowRecentWinnersMinMultiplier; when it is unchecked, that property is cleared to null. A stored
 * value therefore means the option is on, and null means it is off.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.CheckOption;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Services;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Reports.Properties;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    /// <summary>
    /// Recent Winners option view-model.
    /// </summary>
    internal class RecentWinnersAdditionalViewModel : WindfallOptionViewModel
    {
        private int recentWinners;

        public RecentWinnersAdditionalViewModel() : base(WindfallOptionType.RecentWinners)
        {
        }

        public int RecentWinners
        {
            get => recentWinners;
            set => SetPropertyValue(ref recentWinners, value);
        }

        /// <inheritdoc />
        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_CREATE_WINDFALL_ADDITIONAL_OPTIONS;

        /// <summary>
        /// Set default option parameters.
        /// </summary>
        /// <remarks>Option should be cleared by parent View-Model.</remarks>
        public virtual void SetDefault()
        {
            // A new setting gets the option turned on with a count of 5.
            RecentWinners = 5;
            OptionChecked = true;
        }

        /// <inheritdoc />
        protected override void InitCheckedOption(PokerWindfallSetting windfallSetting)
        {
            // Called by the base class only when CalcCheckOption returned true, so the stored
            // value exists here and the fallback of 0 is not reached from that path.
            RecentWinners = windfallSetting.ShowRecentWinnersMinMultiplier.GetValueOrDefault();
        }

        /// <inheritdoc />
        protected override bool CalcCheckOption(PokerWindfallSetting windfallSetting)
        {
            return windfallSetting.ShowRecentWinnersMinMultiplier.HasValue;
        }

        /// <inheritdoc />
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // A count of 0 produces a validation error. The base Validate consults property errors
            // only while the option is checked, so an unchecked option with 0 still passes.
            if (propertyName == nameof(RecentWinners) && RecentWinners == 0)
            {
                yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE, false);
            }
        }

        /// <inheritdoc />
        protected override void SaveInternal(PokerWindfallSetting windfallSetting)
        {
            // Reached only when the option is checked. Reset, which is used otherwise, writes null
            // so that the option reads as unchecked when the setting is loaded again.
            windfallSetting.ShowRecentWinnersMinMultiplier = RecentWinners;
        }

        /// <inheritdoc />
        protected override void Reset(PokerWindfallSetting windfallSetting)
        {
            windfallSetting.ShowRecentWinnersMinMultiplier = null;
        }
    }
}
