/*
 * Binds the windfall bounty jackpot option to the BountyJackpotId of a setting, chosen from a
 * single-selection list. Load shows or hides the option according to the bean's feature flag.
 * SetJackpots fills the selector's list. The option counts as checked when a jackpot id is stored,
 * and toggling it broadcasts a BountyJackpotCheckedMessage.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.Helpers;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Services;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    internal class BountyJackpotAdditionalViewModel : WindfallOptionViewModel
    {
        /// <summary>
        /// Used only to broadcast the option's checked state.
        /// </summary>
        private readonly IMessenger messenger;

        public BountyJackpotAdditionalViewModel(IMessenger messenger, BountyJackpotService service)
            : base(WindfallOptionType.BountyJackpot)
        {
            this.messenger = messenger;
            // The service goes only to the selector; this class does not call it directly.
            JackpotViewModel = new BountyJackpotSingleSelectionViewModel(service);
        }

        public BountyJackpotSingleSelectionViewModel JackpotViewModel { get; }

        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_BOUNTY_JACKPOT;

        public void Load(PokerWindfallSettingsBean bean)
        {
            Show(bean.BountyJackpotFeatureEnabled);
        }

        /// <summary>
        /// Each call builds a new collection and replaces the selector's items, wrapping each
        /// BountyJackpotItem in its own item view model.
        /// </summary>
        public void SetJackpots(System.Collections.Generic.IReadOnlyList<BountyJackpotItem> bountyJackpots)
        {
            JackpotViewModel.Items = new System.Collections.ObjectModel.ObservableCollection<BountyJackpotItemViewModel>(
                bountyJackpots.Select(item => new BountyJackpotItemViewModel(item)));
        }

        /// <summary>
        /// Preselects the stored jackpot id in the selector.
        /// </summary>
        protected override void InitCheckedOption(PokerWindfallSetting windfallSetting)
        {
            JackpotViewModel.SelectedKey = windfallSetting.BountyJackpotId;
        }

        /// <summary>
        /// A non-null id means checked; for example, an id of null loads the option unchecked.
        /// </summary>
        protected override bool CalcCheckOption(PokerWindfallSetting windfallSetting)
        {
            return windfallSetting.BountyJackpotId != null;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            messenger.Send(new BountyJackpotCheckedMessage(optionChecked));
        }

        protected override void SaveInternal(PokerWindfallSetting windfallSetting)
        {
            // Writes the selector's current key as it stands, and Reset clears it to null.
            windfallSetting.BountyJackpotId = JackpotViewModel.SelectedKey;
        }

        protected override void Reset(PokerWindfallSetting windfallSetting)
        {
            windfallSetting.BountyJackpotId = null;
        }
    }
}
