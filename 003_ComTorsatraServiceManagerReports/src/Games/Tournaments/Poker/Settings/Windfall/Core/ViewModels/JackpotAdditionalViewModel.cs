/*
 * Runs the windfall's tournament jackpot option through WindfallOptionViewModel hooks. Reading a
 * setting decides whether the option starts checked and seeds the selected jackpot. Checking or
 * unchecking the option broadcasts a message, and saving or resetting writes JackpotId back. The
 * stored JackpotId is the only link between the option and the setting, so whatever SaveInternal
 * or Reset writes decides how CalcCheckOption reads the option next time.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Jackpot;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Services;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    /// <summary>
    /// The tournament jackpot option: a stored JackpotId means the option is on; the jackpot is
    /// picked (or created and edited) in JackpotSingleSelectionViewModel.
    /// </summary>
    internal class JackpotAdditionalViewModel : WindfallOptionViewModel
    {
        /// <summary>
        /// Within this class it is used only to broadcast JackpotOptionCheckedMessage when the
        /// option is toggled.
        /// </summary>
        private readonly IMessenger messenger;

        public JackpotAdditionalViewModel(IMessenger messenger, TournamentJackpotService service)
            : base(WindfallOptionType.Jackpot)
        {
            this.messenger = messenger;
            JackpotSingleSelectionViewModel = new JackpotSingleSelectionViewModel(service);
        }

        public JackpotSingleSelectionViewModel JackpotSingleSelectionViewModel { get; }

        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_CREATE_WINDFALL_ADDITIONAL_OPTIONS;

        /// <summary>
        /// The jackpots to pick from; replaces the list.
        /// </summary>
        public void SetData(IReadOnlyList<BLEntityItem> jackpots)
        {
            // Builds a new collection on each call instead of editing the old one, so the previous
            // items are dropped; SelectedKey is not touched here.
            JackpotSingleSelectionViewModel.Items = new ObservableCollection<GuidItemViewModel>(
                jackpots.Select(jackpot => new GuidItemViewModel(jackpot.Guid, jackpot.Name)));
        }

        protected override bool CalcCheckOption(PokerWindfallSetting windfallSetting) => windfallSetting.JackpotId != null;

        protected override void InitCheckedOption(PokerWindfallSetting windfallSetting)
        {
            JackpotSingleSelectionViewModel.SelectedKey = windfallSetting.JackpotId;
        }

        /// <summary>
        /// The buy-in section shows the jackpot fee only while the option is checked.
        /// </summary>
        protected override void OnCheckOption(bool optionChecked)
        {
            messenger.Send(new JackpotOptionCheckedMessage(optionChecked));
        }

        protected override void SaveInternal(PokerWindfallSetting windfallSetting)
        {
            // Copies the selection as it is. With nothing selected this stores null, which
            // CalcCheckOption later reads as the option being off.
            windfallSetting.JackpotId = JackpotSingleSelectionViewModel.SelectedKey;
        }

        protected override void Reset(PokerWindfallSetting windfallSetting)
        {
            // Clearing JackpotId is what turns the option off in the stored setting.
            windfallSetting.JackpotId = null;
        }
    }
}
