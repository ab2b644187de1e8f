/*
 * Drives the bounty jackpot option in tournament settings. It stores the chosen jackpot's GUID in
 * BountyJackpotId through a nested single-selection list, and the option counts as checked exactly
 * when that id is non-null. Through the messenger it listens for wallet changes, which can mark
 * the option unavailable, and for buy-in changes, which pass the freeroll flag on to the list.
 * When the option is toggled, it sends BountyJackpotCheckedMessage. All validation is skipped
 * while the option is unchecked.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Bounty
{
    #region Usings

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Com.Torsatra.ServiceManager.Helpers;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty;
    using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn;
    using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
    using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

    using DevExpress.Mvvm;

    #endregion

    internal class BountyViewModel : BaseTournamentSettingOptionViewModel
    {
        private readonly IMessenger messenger;
        private bool optionIsUnavailable;

        public BountyViewModel(IMessenger messenger, BountyJackpotService service)
        : base(TounamentSettingOptionType.BountyJackpot)
        {
            this.messenger = messenger;
            // Subscriptions are made in the constructor, so messages are handled from construction
            // on, not only after Load.
            messenger.Register<WalletChangedMessage>(this, OnWalletChanged);
            messenger.Register<BuyInFeeChangedMessage>(this, OnBuyInChanged);

            JackpotViewModel = new BountyJackpotSingleSelectionViewModel(service);
        }

        public BountyJackpotSingleSelectionViewModel JackpotViewModel { get; }

        #region Overrides of BaseTournamentSettingOptionViewModel

        public bool OptionIsUnavailable
        {
            get => optionIsUnavailable;
            set => SetPropertyValue(ref optionIsUnavailable, value);
        }


        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_BOUNTY_JACKPOT;

        private void OnWalletChanged(WalletChangedMessage message)
        {
            // Looks up the wallet named in the message in bean.Wallets to read its attribute.
            var walletAttribute = bean.Wallets[message.PocketWallet.Wallet].WalletAttribute;
            // The option is available only in the Cash pocket with an attribute in
            // WalletAttributes.General; a Cash pocket with any other attribute, or any other
            // pocket, makes it unavailable.
            var isAvailable = message.PocketWallet.Pocket == PocketType.Cash && WalletAttributes.General.Contains(walletAttribute);
            OptionIsUnavailable = !isAvailable;
        }

        private void OnBuyInChanged(BuyInFeeChangedMessage message)
        {
            // IsFreeroll is true only when the message was built with its parameterless
            // constructor.
            JackpotViewModel.SetFreeroll(message.IsFreeroll);
        }

        public override void Load(TournamentSettingsBean bean)
        {
            // base.Load runs first, so IsReadOnly is current before it is copied to the list.
            base.Load(bean);

            JackpotViewModel.IsReadOnly = IsReadOnly;
            // The whole option is shown or hidden by the bean's BountyJackpotFeatureEnabled flag.
            Show(bean.BountyJackpotFeatureEnabled);
        }

        protected override void InitCheckedOption(BLBaseTournamentSetting tournamentSetting)
        {
            JackpotViewModel.SelectedKey = tournamentSetting.BountyJackpotId;
        }

        protected override void SaveInternal()
        {
            // Save and Reset mirror CalcCheckOption: a saved key marks the option checked, and the
            // null written by Reset marks it unchecked.
            tournamentSetting.BountyJackpotId = JackpotViewModel.SelectedKey;
        }

        protected override void Reset()
        {
            tournamentSetting.BountyJackpotId = null;
        }

        public override void SetDefault()
        {
        }

        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            return tournamentSetting.BountyJackpotId != null;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            messenger.Send(new BountyJackpotCheckedMessage(optionChecked));
        }

        public void SetJackpots(IEnumerable<BountyJackpotItem> bountyJackpots)
        {
            // The list's Items are replaced with a new collection, with one item view model built
            // per jackpot.
            JackpotViewModel.Items = new ObservableCollection<BountyJackpotItemViewModel>(bountyJackpots.Select(item => new BountyJackpotItemViewModel(item)));
        }

        public override bool Validate()
        {
            // Short-circuits, so an unchecked option is valid without running any base validation.
            return !OptionChecked || base.Validate();
        }

        #endregion

        #region Overrides of BaseValidateViewModel

        protected override IEnumerable<ValidationError> ValidatePropertyCheckedOption(string propertyName)
        {
            // Raises the error only for OptionIsUnavailable and only while it is true.
            if (propertyName == nameof(OptionIsUnavailable) && OptionIsUnavailable)
            {
                yield return new ValidationError("Bounty jackpot is available only for Cash or Tokens");
            }
        }

        #endregion
    }
}
