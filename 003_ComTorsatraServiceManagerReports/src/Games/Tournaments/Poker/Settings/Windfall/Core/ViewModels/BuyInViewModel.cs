/*
 * Backs the buy-in part of a windfall poker tournament settings editor. It holds the buy-in
 * amounts, the allowed payment types, the entry limit and the ticket unregistration policy,
 * validates them, and copies them to and from a PokerWindfallSetting. Init must run first with the
 * settings bean, because nearly every other method reads the bean's feature flags, wallets or
 * pocket categories. SetSettings and SetDefault choose a pocket wallet in the currency selector.
 * When the selector reports a new pocket wallet, OnSelectedPocketWallet refreshes the money
 * format, the captions and which payment options are shown, then broadcasts a
 * CurrencyChangedMessage. Jackpot and bounty jackpot messages from elsewhere toggle the fee
 * fields, and Save writes the state back with the server feature flags applied.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using ServerConstants = Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.Tickets;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.CompPoints.Settings;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using System;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Bounty;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    /// <summary>
    /// Every settable property goes through SetPropertyValue, so the view is notified of each
    /// change. ValidateProperty is the override the base class uses to check individual properties
    /// by name.
    /// </summary>
    internal class BuyInViewModel : BaseValidateViewModel
    {
        private bool allowCash;
        private string allowCashText;
        private bool allowCashVisible;
        private bool allowCompPoints;
        private string compPointsShortName;
        private bool allowCompPointsEnabled;
        private bool allowCompPointsVisible;
        private bool allowTickets;
        /// <summary>
        /// Loaded from the setting only when tickets are allowed, so otherwise it keeps its earlier
        /// value. Save writes it only when tickets are allowed.
        /// </summary>
        private TicketUnregPolicy ticketUnregPolicy;
        private bool allowTicketsVisible;
        private bool allowTournamentMoney;
        private bool allowTournamentMoneyEnabled;
        private string allowTournamentMoneyText;
        private bool allowTournamentMoneyVisible;
        /// <summary>
        /// Assigned only by Init. Until then it is null, and any member that reads it throws a
        /// NullReferenceException.
        /// </summary>
        private PokerWindfallSettingsBean bean;
        private decimal buyIn;
        private decimal chipsPerPlayer;
        private string currencyCode;
        private bool disableUnregistrationTickets;
        /// <summary>
        /// The constructor registers this instance with the messenger for jackpot messages.
        /// OnSelectedPocketWallet sends currency changes through it.
        /// </summary>
        private readonly IMessenger messenger;
        private decimal fee;
        private bool isEditable;
        private decimal jackpotFee;
        private ObservableCollection<int> maxEntriesPerPlayer;
        private IMoneyFormat moneyFormat;
        private readonly ServerFormatProvider provider;
        private bool returnTicketAsTicket;
        private bool returnTicketsAsTmVisible;
        private int selectedMaxEntriesPerPlayer;
        /// <summary>
        /// Recomputed only when BuyInChangedCommand runs, not when BuyIn or any fee setter runs, so
        /// it can lag behind until the view executes the command.
        /// </summary>
        private decimal totalCost;
        private bool jackpotFeeVisibility;
        /// <summary>
        /// Server-side comp points state combined with the bean's feature flag. It is set only by
        /// SetCompPointsSettings and is read only by validation to raise the disabled-on-server
        /// warning.
        /// </summary>
        private bool compPointsEnabled;
        private decimal bountyJackpotFee;
        private bool bountyJackpotFeeVisible;

        /// <summary>
        /// Each click command wraps a handler that keeps at least one payment type checked. The
        /// currency selector's SelectedItemChanged event is the entry point for all
        /// wallet-dependent refreshes.
        /// </summary>
        public BuyInViewModel(IMessenger messenger, ServerFormatProvider provider)
        {
            this.messenger = messenger;
            this.provider = provider;
            this.ClickAllowCashCommand = new DelegateCommand(new Action(this.OnClickAllowCash));
            this.ClickAllowTournamentMoneyCommand = new DelegateCommand(new Action(this.OnClickAllowTournamentMoney));
            this.ClickAllowCompPointsCommand = new DelegateCommand(new Action(this.OnClickAllowCompPoints));
            this.ClickAllowTicketsCommand = new DelegateCommand(new Action(this.OnClickAllowTickets));
            this.BuyInChangedCommand = new DelegateCommand(new Action(this.OnBuyInChanged));
            this.CurrencySingleSelectViewModel = new CurrencySingleSelectViewModel();
            this.CurrencySingleSelectViewModel.SelectedItemChanged += new Action<PocketWallet>(this.OnSelectedPocketWallet);
            // Registration uses this instance as the recipient, so the messenger routes
            // JackpotOptionCheckedMessage and BountyJackpotCheckedMessage here for as long as it
            // stays registered.
            MessengerExtensions.Register<Jackpot.JackpotOptionCheckedMessage>(this.messenger, this, new Action<Jackpot.JackpotOptionCheckedMessage>(this.OnJackpotOptionChecked));
            MessengerExtensions.Register<BountyJackpotCheckedMessage>(this.messenger, this, new Action<BountyJackpotCheckedMessage>(this.OnBountyJackpotChecked));
            // Offers exactly three unregistration choices, each paired with a caption string.
            // TicketUnregPolicy holds the chosen enum value.
            this.TicketUnregPolicyList = new List<ItemViewModel<TicketUnregPolicy>>()
            {
                new ItemViewModel<TicketUnregPolicy>(TicketUnregPolicy.Denied, "denied", true, true),
                new ItemViewModel<TicketUnregPolicy>(TicketUnregPolicy.ReturnTicket, "return ticket", true, true),
                new ItemViewModel<TicketUnregPolicy>(TicketUnregPolicy.ReturnTm, "return TM", true, true)
            };
        }

        /// <summary>
        /// Shows the jackpot fee when the option is checked. Unchecking resets the fee to zero so
        /// that TotalCost stops including it. Checking again keeps whatever value is current.
        /// </summary>
        private void OnJackpotOptionChecked(Jackpot.JackpotOptionCheckedMessage message)
        {
            this.JackpotFeeVisibility = message.OptionChecked;
            if (this.JackpotFeeVisibility)
                return;
            this.JackpotFee = 0M;
        }

        /// <summary>
        /// Unchecking resets the bounty fee to zero. This matters because Save writes
        /// BountyJackpotFee without checking visibility, so this reset is what stops a hidden fee
        /// from being saved.
        /// </summary>
        private void OnBountyJackpotChecked(BountyJackpotCheckedMessage message)
        {
            this.BountyJackpotFeeVisible = message.OptionChecked;
            if (this.BountyJackpotFeeVisible)
                return;
            this.BountyJackpotFee = 0M;
        }

        public ICommand ClickAllowCashCommand { get; }

        public ICommand ClickAllowTournamentMoneyCommand { get; }

        public ICommand ClickAllowCompPointsCommand { get; }

        public ICommand ClickAllowTicketsCommand { get; }

        public ICommand BuyInChangedCommand { get; set; }

        /// <summary>
        /// Set only by SetCurrencyFormat, from the provider's format for the selected pocket and
        /// wallet. It is also passed along in CurrencyChangedMessage.
        /// </summary>
        public IMoneyFormat MoneyFormat
        {
            get => this.moneyFormat;
            private set => this.SetPropertyValue<IMoneyFormat>(ref this.moneyFormat, value, nameof(MoneyFormat));
        }

        /// <summary>
        /// Reads the selector's current key on each access. Nothing is cached here.
        /// </summary>
        private PocketWallet SelectedPocketWallet => this.CurrencySingleSelectViewModel.SelectedKey;

        public CurrencySingleSelectViewModel CurrencySingleSelectViewModel { get; }

        public bool ReturnTicketsAsTmVisible
        {
            get => this.returnTicketsAsTmVisible;
            set => this.SetPropertyValue<bool>(ref this.returnTicketsAsTmVisible, value, nameof (ReturnTicketsAsTmVisible));
        }

        public bool ReturnTicketAsTicket
        {
            get => this.returnTicketAsTicket;
            set => this.SetPropertyValue<bool>(ref this.returnTicketAsTicket, value, nameof (ReturnTicketAsTicket));
        }

        public bool AllowTicketsVisible
        {
            get => this.allowTicketsVisible;
            set => this.SetPropertyValue<bool>(ref this.allowTicketsVisible, value, nameof (AllowTicketsVisible));
        }

        public decimal JackpotFee
        {
            get => this.jackpotFee;
            set => this.SetPropertyValue<decimal>(ref this.jackpotFee, value, nameof(JackpotFee));
        }

        public decimal ChipsPerPlayer
        {
            get => this.chipsPerPlayer;
            set => this.SetPropertyValue<decimal>(ref this.chipsPerPlayer, value, nameof(ChipsPerPlayer));
        }

        public ObservableCollection<int> MaxEntriesPerPlayer
        {
            get => this.maxEntriesPerPlayer;
            set => this.SetPropertyValue<ObservableCollection<int>>(ref this.maxEntriesPerPlayer, value, nameof(MaxEntriesPerPlayer));
        }

        [Required(ErrorMessageResourceName = "VALUE_CANT_BE_EMPTY", ErrorMessageResourceType = typeof (Resources))]
        public int SelectedMaxEntriesPerPlayer
        {
            get => this.selectedMaxEntriesPerPlayer;
            set => this.SetPropertyValue<int>(ref this.selectedMaxEntriesPerPlayer, value, nameof (SelectedMaxEntriesPerPlayer));
        }

        public bool DisableUnregistrationTickets
        {
            get => this.disableUnregistrationTickets;
            set => this.SetPropertyValue<bool>(ref this.disableUnregistrationTickets, value, "DisableUnregistrationTickets");
        }

        public bool AllowCompPointsEnabled
        {
            get => this.allowCompPointsEnabled;
            set => this.SetPropertyValue<bool>(ref this.allowCompPointsEnabled, value, "AllowCompPointsEnabled");
        }

        public bool AllowCompPointsVisible
        {
            get => this.allowCompPointsVisible;
            set => this.SetPropertyValue<bool>(ref this.allowCompPointsVisible, value, nameof (AllowCompPointsVisible));
        }

        public bool AllowTournamentMoneyVisible
        {
            get => this.allowTournamentMoneyVisible;
            set => this.SetPropertyValue<bool>(ref this.allowTournamentMoneyVisible, value, nameof (AllowTournamentMoneyVisible));
        }

        public bool IsEditable
        {
            get => this.isEditable;
            set => this.SetPropertyValue<bool>(ref this.isEditable, value, nameof (IsEditable));
        }

        /// <summary>
        /// The selector's current wallet. ShowBuyIns and SetMoneyDimensions use it as the key into
        /// bean.Wallets.
        /// </summary>
        private BLBaseGUID Wallet => this.CurrencySingleSelectViewModel.Wallet;

        public bool AllowCashVisible
        {
            get => this.allowCashVisible;
            set => this.SetPropertyValue<bool>(ref this.allowCashVisible, value, nameof (AllowCashVisible));
        }

        public bool AllowCash
        {
            get => this.allowCash;
            set => this.SetPropertyValue<bool>(ref this.allowCash, value, nameof (AllowCash));
        }

        /// <summary>
        /// True only when cash, tournament money, comp points and tickets are all off. The click
        /// handlers use it to turn the clicked type back on.
        /// </summary>
        private bool NoOneBuyInTypeChecked => !this.AllowCash && !this.AllowTournamentMoney && !this.AllowCompPoints && !this.AllowTickets;

        public bool AllowCompPoints
        {
            get => this.allowCompPoints;
            set => this.SetPropertyValue<bool>(ref this.allowCompPoints, value, nameof (AllowCompPoints));
        }

        public string CompPointsShortName
        {
            get => this.compPointsShortName;
            set => this.SetPropertyValue<string>(ref this.compPointsShortName, value, "CompPointsShortName");
        }

        public bool AllowTickets
        {
            get => this.allowTickets;
            set => this.SetPropertyValue<bool>(ref this.allowTickets, value, nameof (AllowTickets));
        }

        public ICollection<ItemViewModel<TicketUnregPolicy>> TicketUnregPolicyList { get; }

        public TicketUnregPolicy TicketUnregPolicy
        {
            get => this.ticketUnregPolicy;
            set => this.SetPropertyValue<TicketUnregPolicy>(ref this.ticketUnregPolicy, value, nameof (TicketUnregPolicy));
        }

        public bool AllowTournamentMoney
        {
            get => this.allowTournamentMoney;
            set => this.SetPropertyValue<bool>(ref this.allowTournamentMoney, value, nameof (AllowTournamentMoney));
        }

        public decimal BuyIn
        {
            get => this.buyIn;
            set => this.SetPropertyValue<decimal>(ref this.buyIn, value, "BuyIn");
        }

        public decimal Fee
        {
            get => this.fee;
            set => this.SetPropertyValue<decimal>(ref this.fee, value, "Fee");
        }

        public decimal TotalCost
        {
            get => this.totalCost;
            set => this.SetPropertyValue<decimal>(ref this.totalCost, value, nameof (TotalCost));
        }

        public bool AllowTournamentMoneyEnabled
        {
            get => this.allowTournamentMoneyEnabled;
            set => this.SetPropertyValue<bool>(ref this.allowTournamentMoneyEnabled, value, nameof (AllowTournamentMoneyEnabled));
        }

        public string CurrencyCode
        {
            get => this.currencyCode;
            set => this.SetPropertyValue<string>(ref this.currencyCode, value, nameof (CurrencyCode));
        }

        public string AllowCashText
        {
            get => this.allowCashText;
            set => this.SetPropertyValue<string>(ref this.allowCashText, value, nameof (AllowCashText));
        }

        /// <summary>
        /// Requires Init to have run, since it dereferences bean.
        /// </summary>
        private PocketWalletCategories PocketWalletCategories => this.bean.PocketWalletCategories;

        public string AllowTournamentMoneyText
        {
            get => this.allowTournamentMoneyText;
            set => this.SetPropertyValue<string>(ref this.allowTournamentMoneyText, value, nameof (AllowTournamentMoneyText));
        }

        public bool JackpotFeeVisibility
        {
            get => this.jackpotFeeVisibility;
            set => this.SetPropertyValue<bool>(ref this.jackpotFeeVisibility, value, nameof (JackpotFeeVisibility));
        }

        public decimal BountyJackpotFee
        {
            get => this.bountyJackpotFee;
            set => this.SetPropertyValue<decimal>(ref this.bountyJackpotFee, value, nameof (BountyJackpotFee));
        }

        public bool BountyJackpotFeeVisible
        {
            get => this.bountyJackpotFeeVisible;
            set => this.SetPropertyValue<bool>(ref this.bountyJackpotFeeVisible, value, nameof(BountyJackpotFeeVisible));
        }

        /// <summary>
        /// Runs per property name, and the names checked must match those passed to
        /// SetPropertyValue. A zero buy-in or zero chips per player yields an error; negative
        /// values pass. Allowing comp points while compPointsEnabled is false yields a warning
        /// instead of an error.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == "BuyIn" && this.BuyIn == 0M)
                yield return new ValidationError((object)"Buy-in prize can't be empty", false);
            if (propertyName == "ChipsPerPlayer" && this.ChipsPerPlayer == 0M)
                yield return new ValidationError((object)Resources.CHIPS_PER_PLAYER_CANT_BE_NULL, false);
            if (propertyName == "AllowCompPoints" && this.AllowCompPoints && !this.compPointsEnabled)
                yield return new ValidationError(ErrorType.Warning, (object)Resources.COMP_POINTS_ARE_DISABLED_ON_SERVER, true, false);
        }

        /// <summary>
        /// Requires a selected pocket wallet. Called from OnSelectedPocketWallet before the
        /// currency change message is built, so that message carries the new format.
        /// </summary>
        private void SetCurrencyFormat() => this.MoneyFormat = this.provider.GetWalletFormat(this.SelectedPocketWallet.Pocket, this.SelectedPocketWallet.Wallet);

        /// <summary>
        /// The order matters: the format and captions are refreshed first, then payment option
        /// visibility, then ticket return options. The message is sent last so listeners receive
        /// the already updated MoneyFormat. The attribute lookup uses the wallet from the event
        /// argument, while ShowBuyIns and SetMoneyDimensions read the selector's Wallet.
        /// </summary>
        private void OnSelectedPocketWallet(PocketWallet pocketWallet)
        {
            BLBaseGUID wallet = pocketWallet.Wallet;
            this.CurrencyCode = pocketWallet.Caption;
            this.SetCurrencyFormat();
            this.SetMoneyDimensions();
            this.ShowBuyIns();
            WalletAttribute walletAttribute = this.bean.Wallets[wallet].WalletAttribute;
            this.ShowTicketRegistration(walletAttribute);
            MessengerExtensions.Send<CurrencyChangedMessage>(this.messenger, new CurrencyChangedMessage(pocketWallet, this.MoneyFormat));
        }

        /// <summary>
        /// There are three cases. An External wallet shows the return-as-TM option and leaves
        /// ReturnTicketAsTicket unchanged. A wallet that is neither External nor Internal sets
        /// ReturnTicketAsTicket and leaves the visibility as it was. An Internal wallet that is not
        /// External hides the option and sets ReturnTicketAsTicket.
        /// </summary>
        private void ShowTicketRegistration(WalletAttribute walletAttribute)
        {
            if (walletAttribute.HasFlag(WalletAttribute.External))
            {
                this.ReturnTicketsAsTmVisible = true;
            }
            else
            {
                if (!walletAttribute.HasFlag(WalletAttribute.Internal))
                {
                    this.ReturnTicketAsTicket = true;
                    return;
                }
                this.ReturnTicketsAsTmVisible = false;
                this.ReturnTicketAsTicket = true;
            }
        }

        /// <summary>
        /// Tickets are shown only when the bean enables the tickets feature and the caller passes
        /// visible. For example, if the feature is off, the result is false whatever the argument.
        /// </summary>
        private void ShowAllowTickets(bool visible) => this.AllowTicketsVisible = this.bean.TicketsFeatureEnabled && visible;

        /// <summary>
        /// The bean is stored before the Show calls because they read its feature flags. Pocket
        /// categories are handed to the selector here, so SetSettings and SetDefault can only
        /// select wallets after this call.
        /// </summary>
        public void Init(PokerWindfallSettingsBean bean)
        {
            this.bean = bean;
            this.AllowTournamentMoneyEnabled = bean.TournamentMoneyFeatureEnabled;
            this.AllowCompPointsEnabled = bean.CompPointsFeatureEnabled;
            this.CompPointsShortName = bean.CompPointsShortName;
            this.ShowAllowTournamentMoney(true);
            this.ShowAllowCompPoints(true);
            this.ShowAllowTickets(true);
            this.CurrencySingleSelectViewModel.SetPocketWallets(bean.PocketWalletCategories);
            this.SetMaxGamesPerPlayer();
        }

        private void SetMaxGamesPerPlayer()
        {
            // Range(1, 20) yields the integers 1 through 20 inclusive, which are the only choices
            // offered for max entries.
            IEnumerable<int> source = Enumerable.Range(1, 20);
            this.MaxEntriesPerPlayer = new ObservableCollection<int>(source);
        }

        /// <summary>
        /// IsEditable is true only for OperationType.Edit. The wallet is selected before the
        /// payment flags are restored. This matters if the selector raises its change event during
        /// the assignment, because ShowBuyIns can clear AllowTickets, AllowTournamentMoney and
        /// AllowCompPoints for non-general wallets.
        /// </summary>
        public void SetSettings(PokerWindfallSetting windfallSetting, OperationType operationType)
        {
            this.IsEditable = operationType == OperationType.Edit;
            PocketType? pocketType = windfallSetting.PocketType;
            BLBaseGUID walletId = windfallSetting.WalletId;
            PocketWallet pocketWallet = this.PocketWalletCategories.Get(pocketType, walletId);
            this.CurrencySingleSelectViewModel.SelectedKey = pocketWallet;
            this.BuyIn = windfallSetting.BuyIn;
            this.Fee = windfallSetting.Fee;
            this.JackpotFee = windfallSetting.JackpotFee;
            this.BountyJackpotFee = windfallSetting.BountyJackpotFee;
            this.ChipsPerPlayer = windfallSetting.ChipsPerPlayer;
            this.SelectedMaxEntriesPerPlayer = windfallSetting.MaxEntriesPerPlayer;
            this.AllowCash = windfallSetting.AllowCash;
            // A stored flag is honoured only while the matching server feature is on. For example,
            // a setting that allows tournament money loads as unchecked when
            // TournamentMoneyFeatureEnabled is false.
            this.AllowTournamentMoney = this.bean.TournamentMoneyFeatureEnabled && windfallSetting.AllowTournamentMoney;
            this.AllowCompPoints = this.bean.CompPointsFeatureEnabled && windfallSetting.AllowCompPoints;
            if (this.bean.TicketsFeatureEnabled && windfallSetting.AllowTournamentTickets)
            {
                this.AllowTickets = true;
                this.TicketUnregPolicy = windfallSetting.TicketsSettings.UnregPolicy;
            }
            else
                this.AllowTickets = false;
        }

        /// <summary>
        /// Applies the same feature gating as SetSettings, so a checked option whose feature is off
        /// is saved as false. The jackpot fee is saved as zero whenever its field is hidden. When
        /// tickets are off, TicketsSettings is left as it was on the setting.
        /// </summary>
        public void Save(PokerWindfallSetting windfallSetting)
        {
            windfallSetting.WalletId = this.CurrencySingleSelectViewModel.Wallet;
            windfallSetting.PocketType = this.CurrencySingleSelectViewModel.Pocket;
            windfallSetting.BuyIn = this.BuyIn;
            windfallSetting.Fee = this.Fee;
            windfallSetting.JackpotFee = this.JackpotFeeVisibility ? this.JackpotFee : 0M;
            windfallSetting.BountyJackpotFee = this.BountyJackpotFee;
            windfallSetting.ChipsPerPlayer = this.ChipsPerPlayer;
            windfallSetting.MaxEntriesPerPlayer = this.SelectedMaxEntriesPerPlayer;
            windfallSetting.AllowCash = this.AllowCash;
            windfallSetting.AllowTournamentMoney = this.bean.TournamentMoneyFeatureEnabled && this.AllowTournamentMoney;
            windfallSetting.AllowCompPoints = this.bean.CompPointsFeatureEnabled && this.AllowCompPoints;
            if (this.bean.TicketsFeatureEnabled && this.AllowTickets)
            {
                windfallSetting.AllowTournamentTickets = true;
                // Tickets settings are rebuilt on each save for the Windfall tourney type with
                // automatic usage set to DoNotUse. Only the unregistration policy comes from the
                // view.
                windfallSetting.TicketsSettings = new TicketsSettings(ServerConstants.TourneyTypes.Windfall, false, TicketAutoUsagePolicy.DoNotUse, this.TicketUnregPolicy);
            }
            else
                windfallSetting.AllowTournamentTickets = false;
        }

        /// <summary>
        /// Reads the bean's preselected pocket type and wallet, so Init must have run. Fee and
        /// BountyJackpotFee are not reset here. A BuyIn of 0.01 rather than zero keeps the buy-in
        /// validation error from appearing on a fresh setting.
        /// </summary>
        public void SetDefault()
        {
            PocketType? selectedPocketType = this.bean.SelectedPocketType;
            BLBaseGUID selectedWalletId = this.bean.SelectedWalletId;
            PocketWallet pocketWallet = this.PocketWalletCategories.Get(selectedPocketType, selectedWalletId);
            this.CurrencySingleSelectViewModel.SelectedKey = pocketWallet;
            // Compares the enum value to the boxed nullable. It is true only when a pocket type is
            // present and equals Tm; a null pocket type gives false.
            this.AllowTournamentMoney = Com.Torsatra.ServiceManager.Reports.Common.PocketType.Tm.Equals((object)selectedPocketType);
            this.AllowCash = true;
            this.AllowTickets = false;
            this.TicketUnregPolicy = TicketUnregPolicy.ReturnTicket;
            this.DisableUnregistrationTickets = false;
            this.ReturnTicketAsTicket = true;
            this.ChipsPerPlayer = 500M;
            this.SelectedMaxEntriesPerPlayer = 4;
            this.JackpotFeeVisibility = false;
            this.BuyIn = 0.01M;
            this.JackpotFee = 0M;
        }

        /// <summary>
        /// Requires the bean. It only stores the combined flag and does not trigger revalidation of
        /// AllowCompPoints by itself.
        /// </summary>
        public void SetCompPointsSettings(BLCompPointsSettings compPointsSettings) => this.compPointsEnabled = this.bean.CompPointsFeatureEnabled && compPointsSettings.CompPointsEnabled;

        private void ShowAllowCompPoints(bool visible) => this.AllowCompPointsVisible = this.bean.CompPointsFeatureEnabled && visible;

        private void ShowAllowTournamentMoney(bool visible) => this.AllowTournamentMoneyVisible = this.bean.TournamentMoneyFeatureEnabled && visible;

        /// <summary>
        /// General wallets show every payment option, subject to the feature flags. Any other
        /// wallet hides tickets, tournament money and comp points and also unchecks them. AllowCash
        /// is hidden but keeps its checked value.
        /// </summary>
        private void ShowBuyIns()
        {
            BLWalletType blWalletType = this.bean.Wallets[this.Wallet];
            if (WalletAttributes.General.Contains(blWalletType.WalletAttribute))
            {
                this.AllowCashVisible = true;
                this.ShowAllowTickets(true);
                this.ShowAllowTournamentMoney(true);
                this.ShowAllowCompPoints(true);
            }
            else
            {
                this.AllowCashVisible = false;
                this.ShowAllowTickets(false);
                this.AllowTickets = false;
                this.ShowAllowTournamentMoney(false);
                this.ShowAllowCompPoints(false);
                this.AllowTournamentMoney = false;
                this.AllowCompPoints = false;
            }
        }

        /// <summary>
        /// Sums the buy-in and all three fees. For example, BuyIn 10, Fee 1, JackpotFee 0.5 and
        /// BountyJackpotFee 0 give a TotalCost of 11.5.
        /// </summary>
        private void OnBuyInChanged() => this.TotalCost = this.BuyIn + this.Fee + this.JackpotFee + this.BountyJackpotFee;

        /// <summary>
        /// When executed with all four payment types off, it turns cash back on, so at least one
        /// buy-in type stays selected. The other three click handlers follow the same rule for
        /// their own type.
        /// </summary>
        private void OnClickAllowCash()
        {
            if (!this.NoOneBuyInTypeChecked)
                return;
            this.AllowCash = true;
        }

        private void OnClickAllowTournamentMoney()
        {
            if (!this.NoOneBuyInTypeChecked)
                return;
            this.AllowTournamentMoney = true;
        }

        private void OnClickAllowTickets()
        {
            if (!this.NoOneBuyInTypeChecked)
                return;
            this.AllowTickets = true;
        }

        private void OnClickAllowCompPoints()
        {
            if (!this.NoOneBuyInTypeChecked)
                return;
            this.AllowCompPoints = true;
        }

        /// <summary>
        /// The caption always comes from the Cash pocket entry for the current wallet. For example,
        /// with caption ABC, an External wallet shows "ABC Cash" and any other shows "ABC". The TM
        /// text "ABC TM" is set only for general wallets; otherwise the previous text is kept.
        /// </summary>
        private void SetMoneyDimensions()
        {
            BLWalletType blWalletType = this.bean.Wallets[this.Wallet];
            string caption = this.PocketWalletCategories.Get(new PocketType?(Com.Torsatra.ServiceManager.Reports.Common.PocketType.Cash), this.Wallet).Caption;
            this.AllowCashText = blWalletType.WalletAttribute.HasFlag(WalletAttribute.External) ? caption + " Cash" : caption;
            if (!WalletAttributes.General.Contains(blWalletType.WalletAttribute))
                return;
            this.AllowTournamentMoneyText = caption + " TM";
        }

        /// <summary>
        /// The chained assignment makes both this view model and the currency selector read-only in
        /// one step.
        /// </summary>
        public void SetViewMode() => this.IsReadOnly = this.CurrencySingleSelectViewModel.IsReadOnly = true;
    }
}
