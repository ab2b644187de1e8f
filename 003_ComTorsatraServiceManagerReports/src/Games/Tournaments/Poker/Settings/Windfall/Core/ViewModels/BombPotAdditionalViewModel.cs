/*
 * Binds the windfall bomb pot option to the BombPotSettings object of a setting, with the details
 * edited in a nested BombPotSettingsViewModel. The option counts as checked when that object is
 * present. Saving writes the nested settings only while checked and null otherwise.
 * HasHoldemGameType passes the game-type flag to the nested view model and enables the option only
 * for Hold'em.
 */
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BombPot;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Services;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    internal class BombPotAdditionalViewModel : WindfallOptionViewModel
    {
        public BombPotAdditionalViewModel() : base(WindfallOptionType.BombPot)
        {
            BombPotSettingsViewModel = new BombPotSettingsViewModel();
        }

        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_BOMB_POT;

        public BombPotSettingsViewModel BombPotSettingsViewModel { get; }

        /// <summary>
        /// Presence alone decides the checked state, so clearing the settings unchecks the option
        /// on the next load.
        /// </summary>
        protected override bool CalcCheckOption(PokerWindfallSetting windfallSetting) =>
            windfallSetting.BombPotSettings != null;

        protected override void SaveInternal(PokerWindfallSetting windfallSetting)
        {
            // Unchecked saves as null, which the next load reads back as unchecked.
            windfallSetting.BombPotSettings = OptionChecked ? BombPotSettingsViewModel.GetBombPotSettings() : null;
        }

        protected override void Reset(PokerWindfallSetting windfallSetting)
        {
            windfallSetting.BombPotSettings = null;
        }

        /// <summary>
        /// Copies the stored bomb pot details into the nested editor.
        /// </summary>
        protected override void InitCheckedOption(PokerWindfallSetting windfallSetting)
        {
            BombPotSettingsViewModel.SetSettings(windfallSetting.BombPotSettings);
        }

        public void HasHoldemGameType(bool isHoldemGameType)
        {
            BombPotSettingsViewModel.IsHoldemGameType = isHoldemGameType;
            // A non-Hold'em game type disables the option.
            EnableOption(isHoldemGameType);
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            BombPotSettingsViewModel.SetOptionChecked(optionChecked);
        }
    }
}
