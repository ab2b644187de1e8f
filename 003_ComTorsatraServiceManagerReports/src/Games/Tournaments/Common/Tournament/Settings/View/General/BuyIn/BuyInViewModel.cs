/*
 * Edits the buy-in part of a tournament's settings: the currency (pocket and wallet), buy-in, fee,
 * knockout bounty, bounty jackpot fee and chips per player, plus which payment types are accepted
 * (cash, tournament money, comp points, tickets). Load sets the feature-gated visibility and fills
 * the currency selector; SetDefault or Init then fills the values, and Save writes them back into
 * tournamentSetting. Each payment flag is masked by its feature switch in bean. A change of the
 * selected pocket wallet, or of the amounts through BuyInChangedCommand, reruns the enable and
 * visibility rules and restores a fallback payment type if none is left checked. Messages from
 * sibling sections toggle the bounty fields and the guaranteed-prize rule, and this model
 * broadcasts wallet, buy-in and chip changes back.
 */
using DevExpress.Mvvm;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.Tickets;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.CompPoints.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Addon;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Entries;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.GuaranteedPrize;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Knockout;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.LateRegistration;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.LateRegistrationProtection;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.MoveBuyIn;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Rebuys;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Reports.Properties;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn {
    [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
    internal class BuyInViewModel : BaseTournamentSettingViewModel {
        /// <summary>
        /// Used both ways: the constructor subscribes to sibling sections' option messages, and the
        /// change handlers broadcast wallet, buy-in/fee and chip messages.
        /// </summary>
        private readonly IMessenger messenger;
        /// <summary>
        /// Supplies the money format for the selected pocket and wallet in SetCurrencyFormat.
        /// </summary>
        private readonly ServerFormatProvider provider;
        /// <summary>
        /// Set only through SetCompPointsSettings. ValidateProperty reads it when AllowCompPoints
        /// is true, so it must be set before that property is validated.
        /// </summary>
        private BLCompPointsSettings compPointsSettings;

        /// <summary>
        /// Updated from GuaranteedPrizeCheckedMessage. While true, a zero BuyIn passes validation,
        /// which allows a freeroll backed by a guaranteed prize.
        /// </summary>
        private bool guaranteedPrizeChecked;
        private string currencyCode;
        private decimal buyIn;
        private decimal fee;
        private bool isFreeroll;
        private decimal knockoutBounty;
        private decimal chipsPerPlayer;
        private bool allowCash;
        private bool autoRegisterTickets;
        private TicketAutoUsagePolicy ticketAutoUsagePolicy;
        private TicketUnregPolicy ticketUnregPolicy;
        private bool isSatellite;
        private bool isEditable;
        private IMoneyFormat moneyFormat;

        /// <summary>
        /// Wiring happens here once. Currency selection changes go to OnSelectedPocketWallet, the
        /// commands go to their handlers, the option messages go to the bounty and guaranteed-prize
        /// handlers, and the two ticket-policy lists are built as fixed choices.
        /// </summary>
        public BuyInViewModel(IMessenger messenger, ServerFormatProvider provider) {
            this.messenger = messenger;
            this.provider = provider;
            CurrencySingleSelectViewModel = new CurrencySingleSelectViewModel();
            // Every later pocket or wallet change reruns the caption, format, visibility and
            // tournament-money rules through this handler.
            CurrencySingleSelectViewModel.SelectedItemChanged += OnSelectedPocketWallet;
            BuyInChangedCommand = new DelegateCommand(OnBuyInChanged);
            ChipsPerPlayerChangedCommand = new DelegateCommand(OnChipsPerPlayerChanged);
            ClickAllowCashCommand = new DelegateCommand(OnClickAllowCash);
            ClickAllowTournamentMoneyCommand = new DelegateCommand(OnClickAllowTournamentMoney);
            ClickAllowCompPointsCommand = new DelegateCommand(OnClickAllowCompPoints);
            ClickAllowTicketsCommand = new DelegateCommand(OnClickAllowTickets);
            messenger.Register<GuaranteedPrizeCheckedMessage>(this, OnGuaranteedPrizeChangedMessage);
            messenger.Register<SingleKnockoutCheckedMessage>(this, OnSingleKnockoutCheckedMessage);
            messenger.Register<MultipleKnockoutCheckedMessage>(this, OnMultipleKnockoutCheckedMessage);
            messenger.Register<BountyJackpotCheckedMessage>(this, OnBountyJackpotCheckedMessage);

            // Each entry pairs an enum value with its display caption. The two trailing flags are
            // the same for every entry in both lists.
            TicketAutoUsagePolicyList = new List<ItemViewModel<TicketAutoUsagePolicy>> {
                new ItemViewModel<TicketAutoUsagePolicy>(TicketAutoUsagePolicy.DoNotUse, "not used (remain on balance)", true, true),
                new ItemViewModel<TicketAutoUsagePolicy>(TicketAutoUsagePolicy.ReplaceOldOneIfNewStackIsLarger, "replace old one if new stack is larger", true, true),
                new ItemViewModel<TicketAutoUsagePolicy>(TicketAutoUsagePolicy.UseForAdditionalBuyIn, "used for additional buy-in", true, true)
            };
            TicketUnregPolicyList = new List<ItemViewModel<TicketUnregPolicy>> {
                new ItemViewModel<TicketUnregPolicy>(TicketUnregPolicy.Denied, "denied", true, true),
                new ItemViewModel<TicketUnregPolicy>(TicketUnregPolicy.ReturnTicket, "return ticket", true, true),
                new ItemViewModel<TicketUnregPolicy>(TicketUnregPolicy.ReturnTm, "return TM", true, true)
            };
        }

        public CurrencySingleSelectViewModel CurrencySingleSelectViewModel { get; }

        public ICommand ChipsPerPlayerChangedCommand { get; }

        public ICommand ClickAllowCashCommand { get; }

        public ICommand ClickAllowTournamentMoneyCommand { get; }

        public ICommand ClickAllowCompPointsCommand { get; }

        public ICommand ClickAllowTicketsCommand { get; }

        /// <summary>
        /// Bound to edits of the amounts. It recomputes TotalCost and the freeroll state and
        /// re-applies the tournament-money and comp-point rules.
        /// </summary>
        public ICommand BuyInChangedCommand { get; set; }

        public LateRegistrationViewModel LateRegistrationViewModel { get; set; }

        public LateRegistrationProtectionViewModel LateRegistrationProtectionViewModel { get; set; }

        public ReEntryViewModel ReEntryViewModel { get; set; }

        public MultiEntryViewModel MultiEntryViewModel { get; set; }

        public MoveBuyInViewModel MoveBuyInViewModel { get; set; }

        public RebuysViewModel RebuysViewModel { get; set; }

        public AddonViewModel AddonViewModel { get; set; }

        /// <summary>
        /// Must run before SetDefault or Init, because those read bean, IsSatellite and
        /// PocketWalletCategories. The show and enable helpers are passed true, so right after Load
        /// each option's visibility depends only on its feature switch in bean.
        /// </summary>
        public override void Load(TournamentSettingsBean bean) {
            base.Load(bean);
            CurrencySingleSelectViewModel.IsReadOnly = IsReadOnly;
            // The field is editable only when the bean's operation is Edit; for any other
            // operation type it is false.
            IsEditable = bean.OperationType == OperationType.Edit;
            IsSatellite = bean.IsSatellite;
            CompPointsShortName = bean.CompPointsShortName;
            ShowAllowTournamentMoney(true);
            EnableAllowTournamentMoney(true);

            ShowAllowCompPoints(true);
            EnableAllowCompPoints(true);

            // Tickets are only shown here. They have no enable flag, unlike tournament money and
            // comp points.
            ShowAllowTickets(true);

            CurrencySingleSelectViewModel.SetPocketWallets(bean.PocketWalletCategories);
        }

        /// <summary>
        /// Call this before validation can reach the AllowCompPoints rule, which reads the
        /// server-side comp points switch from this object.
        /// </summary>
        public void SetCompPointsSettings(BLCompPointsSettings compPointsSettings) {
            this.compPointsSettings = compPointsSettings;
        }

        /// <summary>
        /// Defaults for a new tournament. The currency comes from the bean's preselected pocket and
        /// wallet, cash is always allowed, and tickets start enabled only when the feature is on
        /// and the tournament is a satellite. BuyIn and Fee are not touched.
        /// </summary>
        public override void SetDefault() {
            PocketType? pocketType = bean.SelectedPocketType;
            BLBaseGUID walletId = bean.SelectedWalletId;
            PocketWallet currency = PocketWalletCategories.Get(pocketType, walletId);
            CurrencySingleSelectViewModel.SelectedKey = currency;
            // pocketType is nullable. A null pocket does not equal PocketType.Tm, so with no
            // preselected pocket tournament money starts unchecked.
            AllowTournamentMoney = pocketType.Equals(PocketType.Tm);
            AllowCash = true;
            // Depends on IsSatellite, which Load copies from the bean.
            AllowTickets = bean.TicketsFeatureEnabled && IsSatellite;
            AutoRegisterTickets = true;
            TicketAutoUsagePolicy = TicketAutoUsagePolicy.DoNotUse;
            TicketUnregPolicy = TicketUnregPolicy.ReturnTicket;

            ChipsPerPlayer = 2000;
        }

        /// <summary>
        /// Copies a stored setting into the view. The payment flags are masked by the bean's
        /// feature switches, so a feature that is switched off always shows unchecked even if the
        /// stored setting allowed it.
        /// </summary>
        public override void Init(BLBaseTournamentSetting tournamentSetting) {
            PocketType? pocketType = tournamentSetting.PocketType;
            BLBaseGUID walletId = tournamentSetting.WalletId;
            PocketWallet currency = PocketWalletCategories.Get(pocketType, walletId);
            CurrencySingleSelectViewModel.SelectedKey = currency;

            BuyIn = tournamentSetting.BuyIn;
            Fee = tournamentSetting.Fee;
            // A stored null bounty shows as 0. Save turns it back into null when the bounty field
            // is hidden.
            KnockoutBounty = tournamentSetting.KnockoutBounty.GetValueOrDefault();
            BountyJackpotFee = tournamentSetting.BountyJackpotFee;
            ChipsPerPlayer = tournamentSetting.ChipsPerPlayer;
            AllowCash = tournamentSetting.AllowCash;
            AllowTournamentMoney = bean.TournamentMoneyFeatureEnabled && tournamentSetting.AllowTournamentMoney;
            AllowCompPoints = bean.CompPointsFeatureEnabled && tournamentSetting.AllowCompPoints;
            // Ticket sub-settings are read only when tickets are allowed. Otherwise the current
            // auto-registration and policy values stay as they were.
            if (bean.TicketsFeatureEnabled && tournamentSetting.AllowTournamentTickets) {
                AllowTickets = true;
                var ticketsSettings = tournamentSetting.TicketsSettings;
                AutoRegisterTickets = ticketsSettings.Autoregistration;
                TicketAutoUsagePolicy = ticketsSettings.AutoUsagePolicy;
                TicketUnregPolicy = ticketsSettings.UnregPolicy;
            }
            else
                AllowTickets = false;
        }

        /// <summary>
        /// Mirrors Init. It writes the selected wallet and pocket, the amounts and the masked
        /// payment flags into tournamentSetting.
        /// </summary>
        public override void Save() {
            tournamentSetting.WalletId = CurrencySingleSelectViewModel.Wallet;
            tournamentSetting.PocketType = CurrencySingleSelectViewModel.Pocket;
            tournamentSetting.BuyIn = BuyIn;
            tournamentSetting.Fee = Fee;
            // A hidden bounty is stored as null rather than 0, so a tournament without a knockout
            // option keeps no bounty value.
            if (KnockoutBountyVisible)
                tournamentSetting.KnockoutBounty = KnockoutBounty;
            else
                tournamentSetting.KnockoutBounty = null;
            tournamentSetting.BountyJackpotFee = BountyJackpotFee;
            tournamentSetting.ChipsPerPlayer = ChipsPerPlayer;
            tournamentSetting.AllowCash = AllowCash;
            tournamentSetting.AllowTournamentMoney = bean.TournamentMoneyFeatureEnabled && AllowTournamentMoney;
            tournamentSetting.AllowCompPoints = bean.CompPointsFeatureEnabled && AllowCompPoints;
            // When tickets are off, only the flag is cleared and any existing TicketsSettings
            // object is left on the setting.
            if (bean.TicketsFeatureEnabled && AllowTickets) {
                tournamentSetting.AllowTournamentTickets = true;
                tournamentSetting.TicketsSettings = new TicketsSettings(TourneyType, AutoRegisterTickets, TicketAutoUsagePolicy, TicketUnregPolicy);
            }
            else
                tournamentSetting.AllowTournamentTickets = false;
        }

        /// <summary>
        /// Null until the currency selector has a selection. Callers check for null, except
        /// SetCurrencyFormat, which runs only from the selection handler.
        /// </summary>
        private PocketWallet SelectedPocketWallet {
            get { return CurrencySingleSelectViewModel.SelectedKey; }
        }

        public bool IsEditable {
            get { return isEditable; }
            set { SetPropertyValue(ref isEditable, value); }
        }

        public decimal ChipsPerPlayer {
            get { return chipsPerPlayer; }
            set { SetPropertyValue(ref chipsPerPlayer, value); }
        }

        public decimal BuyIn {
            get { return buyIn; }
            set { SetPropertyValue(ref buyIn, value); }
        }

        public decimal Fee {
            get { return fee; }
            set { SetPropertyValue(ref fee, value); }
        }

        public decimal KnockoutBounty {
            get { return knockoutBounty; }
            set { SetPropertyValue(ref knockoutBounty, value); }
        }

        private bool knockoutBountyVisible;
        private string allowCashText;
        private bool allowCashVisible;

        /// <summary>
        /// Driven by the knockout messages. It decides whether Save keeps the bounty and whether a
        /// zero bounty is a validation error.
        /// </summary>
        public bool KnockoutBountyVisible {
            get { return knockoutBountyVisible; }
            set { SetPropertyValue(ref knockoutBountyVisible, value); }
        }

        private decimal bountyJackpotFee;

        /// <summary>
        /// Save always writes this value. Because of that, hiding the field zeroes it instead of
        /// leaving a stale amount.
        /// </summary>
        public decimal BountyJackpotFee {
            get { return bountyJackpotFee; }
            set { SetPropertyValue(ref bountyJackpotFee, value); }
        }

        private bool bountyJackpotFeeVisible;

        public bool BountyJackpotFeeVisible {
            get { return bountyJackpotFeeVisible; }
            set { SetPropertyValue(ref bountyJackpotFeeVisible, value); }
        }

        /// <summary>
        /// The single and multiple knockout options share one bounty field. Whichever message
        /// arrives last decides whether it is shown.
        /// </summary>
        private void OnSingleKnockoutCheckedMessage(SingleKnockoutCheckedMessage message) {
            ShowKnockoutBounty(message.OptionChecked);
        }

        private void OnMultipleKnockoutCheckedMessage(MultipleKnockoutCheckedMessage message) {
            ShowKnockoutBounty(message.OptionChecked);
        }

        /// <summary>
        /// Unchecking the jackpot hides the fee and resets it to 0. That way a hidden fee is saved
        /// as 0 and drops out of TotalCost the next time OnBuyInChanged runs.
        /// </summary>
        private void OnBountyJackpotCheckedMessage(BountyJackpotCheckedMessage message) {
            if (message.OptionChecked) {
                BountyJackpotFeeVisible = true;
            } else {
                BountyJackpotFeeVisible = false;
                BountyJackpotFee = 0;
            }
        }

        /// <summary>
        /// Hiding resets the bounty to 0, so it no longer adds to TotalCost on the next
        /// recalculation.
        /// </summary>
        private void ShowKnockoutBounty(bool enabled) {
            if (enabled) {
                KnockoutBountyVisible = true;
            } else {
                KnockoutBountyVisible = false;
                KnockoutBounty = 0;
            }
        }

        public bool AllowCash {
            get { return allowCash; }
            set { SetPropertyValue(ref allowCash, value); }
        }

        /// <summary>
        /// Set only by ShowBuyIns, based on the wallet attribute. Unlike the other payment types,
        /// it has no feature switch.
        /// </summary>
        public bool AllowCashVisible {
            get { return allowCashVisible; }
            set { SetPropertyValue(ref allowCashVisible, value); }
        }

        private bool allowTournamentMoney;

        public bool AllowTournamentMoney {
            get { return allowTournamentMoney; }
            set { SetPropertyValue(ref allowTournamentMoney, value); }
        }

        private string allowTournamentMoneyText;

        public string AllowTournamentMoneyText {
            get { return allowTournamentMoneyText; }
            set { SetPropertyValue(ref allowTournamentMoneyText, value); }
        }

        private bool allowTournamentMoneyVisible;

        public bool AllowTournamentMoneyVisible {
            get { return allowTournamentMoneyVisible; }
            set { SetPropertyValue(ref allowTournamentMoneyVisible, value); }
        }

        private bool allowTournamentMoneyEnabled;

        public bool AllowTournamentMoneyEnabled {
            get { return allowTournamentMoneyEnabled; }
            set { SetPropertyValue(ref allowTournamentMoneyEnabled, value); }
        }

        private bool allowCompPoints;

        public bool AllowCompPoints {
            get { return allowCompPoints; }
            set { SetPropertyValue(ref allowCompPoints, value); }
        }

        private string compPointsShortName;

        public string CompPointsShortName {
            get { return compPointsShortName; }
            set { SetPropertyValue(ref compPointsShortName, value); }
        }

        private bool allowTickets;

        public bool AllowTickets {
            get { return allowTickets; }
            set { SetPropertyValue(ref allowTickets, value); }
        }

        private bool allowCompPointsEnabled;

        public bool AllowCompPointsEnabled {
            get { return allowCompPointsEnabled; }
            set { SetPropertyValue(ref allowCompPointsEnabled, value); }
        }

        private bool allowCompPointsVisible;

        private bool allowTicketsVisible;

        public bool AllowTicketsVisible {
            get { return allowTicketsVisible; }
            set { SetPropertyValue(ref allowTicketsVisible, value); }
        }

        public string AllowCashText {
            get { return allowCashText; }
            set { SetPropertyValue(ref allowCashText, value); }
        }

        public bool AllowCompPointsVisible {
            get { return allowCompPointsVisible; }
            set { SetPropertyValue(ref allowCompPointsVisible, value); }
        }

        public bool AutoRegisterTickets {
            get { return autoRegisterTickets; }
            set { SetPropertyValue(ref autoRegisterTickets, value); }
        }

        public ICollection<ItemViewModel<TicketAutoUsagePolicy>> TicketAutoUsagePolicyList { get; }

        public TicketAutoUsagePolicy TicketAutoUsagePolicy {
            get { return ticketAutoUsagePolicy; }
            set { SetPropertyValue(ref ticketAutoUsagePolicy, value); }
        }

        public ICollection<ItemViewModel<TicketUnregPolicy>> TicketUnregPolicyList { get; }

        public TicketUnregPolicy TicketUnregPolicy {
            get { return ticketUnregPolicy; }
            set { SetPropertyValue(ref ticketUnregPolicy, value); }
        }

        public bool IsFreeroll {
            get { return isFreeroll; }
            set { SetPropertyValue(ref isFreeroll, value); }
        }

        public string CurrencyCode {
            get { return currencyCode; }
            set { SetPropertyValue(ref currencyCode, value); }
        }

        /// <summary>
        /// Recomputed only in OnBuyInChanged. Init and the hide handlers change the parts without
        /// updating it.
        /// </summary>
        public decimal TotalCost {
            get { return totalCost; }
            set { SetPropertyValue(ref totalCost, value); }
        }

        public bool IsSatellite {
            get { return isSatellite; }
            set { SetPropertyValue(ref isSatellite, value); }
        }

        public IMoneyFormat MoneyFormat {
            get { return moneyFormat; }
            set { SetPropertyValue(ref moneyFormat, value); }
        }

        private BLBaseGUID Wallet {
            get { return CurrencySingleSelectViewModel.Wallet; }
        }

        /// <summary>
        /// Reads through bean, so it is usable only after Load.
        /// </summary>
        private PocketWalletCategories PocketWalletCategories {
            get { return bean.PocketWalletCategories; }
        }

        private decimal totalCost;

        /// <summary>
        /// True when all four payment types are unchecked.
        /// </summary>
        private bool NoOneBuyInTypeChecked {
            get { return !AllowCash && !AllowTournamentMoney && !AllowCompPoints && !AllowTickets; }
        }

        /// <summary>
        /// If nothing is checked when the click command runs, the clicked type is checked again, so
        /// the user cannot clear the last remaining payment type. The three handlers below follow
        /// the same pattern.
        /// </summary>
        private void OnClickAllowCash() {
            if (NoOneBuyInTypeChecked)
                AllowCash = true;
        }

        private void OnClickAllowTournamentMoney() {
            if (NoOneBuyInTypeChecked)
                AllowTournamentMoney = true;
        }

        private void OnClickAllowTickets() {
            if (NoOneBuyInTypeChecked)
                AllowTickets = true;
        }

        private void OnClickAllowCompPoints() {
            if (NoOneBuyInTypeChecked)
                AllowCompPoints = true;
        }

        /// <summary>
        /// Builds the payment captions from the selected wallet. The cash text is the wallet's
        /// Cash-category caption, with " Cash" appended for external wallets; for example, a
        /// caption "USD" on an external wallet gives "USD Cash". The tournament money text is
        /// replaced only for general wallets when the feature is on; otherwise the previous text
        /// stays.
        /// </summary>
        private void SetMoneyDimensions() {
            var walletAttribute = bean.Wallets[Wallet].WalletAttribute;
            string currency = PocketWalletCategories.Get(PocketType.Cash, Wallet).Caption;
            AllowCashText = walletAttribute.HasFlag(WalletAttribute.External) ? currency + " Cash" : currency;
            if (WalletAttributes.General.Contains(walletAttribute) && bean.TournamentMoneyFeatureEnabled)
                AllowTournamentMoneyText = PocketWalletCategories.Get(PocketType.Tm, Wallet).Caption;
        }

        /// <summary>
        /// The feature switch is ANDed with the argument, so passing true can enable the checkbox
        /// only when the feature is on. The three helpers below apply the same rule to visibility.
        /// </summary>
        private void EnableAllowCompPoints(bool enable) {
            AllowCompPointsEnabled = bean.CompPointsFeatureEnabled & enable;
        }

        private void EnableAllowTournamentMoney(bool enable) {
            AllowTournamentMoneyEnabled = bean.TournamentMoneyFeatureEnabled & enable;
        }

        private void ShowAllowCompPoints(bool visible) {
            AllowCompPointsVisible = bean.CompPointsFeatureEnabled & visible;
        }

        private void ShowAllowTournamentMoney(bool visible) {
            AllowTournamentMoneyVisible = bean.TournamentMoneyFeatureEnabled & visible;
        }

        private void ShowAllowTickets(bool visible) {
            AllowTicketsVisible = bean.TicketsFeatureEnabled & visible;
        }

        /// <summary>
        /// For example, a buy-in of 10, fee 1, bounty 5 and jackpot fee 0 gives a TotalCost of 16
        /// and no freeroll, while all zeros gives a freeroll. The order matters: IsFreeroll must be
        /// set before the enable rules read it, and CheckBuyIns runs after them because they may
        /// uncheck types.
        /// </summary>
        private void OnBuyInChanged() {
            TotalCost = BuyIn + Fee + KnockoutBounty + BountyJackpotFee;
            IsFreeroll = TotalCost == 0;
            EnableAllowTournamentMoney();
            EnableAllowCompPoints();
            CheckBuyIns();
            // For a freeroll, a message without amounts is sent; otherwise it carries the buy-in
            // and fee.
            messenger.Send(IsFreeroll ? new BuyInFeeChangedMessage() : new BuyInFeeChangedMessage(BuyIn, Fee));
        }

        /// <summary>
        /// A Tm pocket always enables tournament money. A Cash pocket enables it unless the
        /// tournament is a freeroll. Any other pocket, or no selection, disables it and also
        /// unchecks it. Enabling never checks the box by itself.
        /// </summary>
        private void EnableAllowTournamentMoney() {
            if (SelectedPocketWallet != null) {
                if (SelectedPocketWallet.Pocket.Equals(PocketType.Tm))
                    EnableAllowTournamentMoney(true);
                else if (SelectedPocketWallet.Pocket.Equals(PocketType.Cash)) {
                    if (!IsFreeroll)
                        EnableAllowTournamentMoney(true);
                    else {
                        EnableAllowTournamentMoney(false);
                        AllowTournamentMoney = false;
                    }
                }
                else {
                    EnableAllowTournamentMoney(false);
                    AllowTournamentMoney = false;
                }
            } else {
                EnableAllowTournamentMoney(false);
                AllowTournamentMoney = false;
            }
        }

        /// <summary>
        /// Comp points cannot be used for a freeroll, so they are disabled and unchecked. Any
        /// non-zero total re-enables them but leaves them unchecked.
        /// </summary>
        private void EnableAllowCompPoints() {
            if (IsFreeroll) {
                EnableAllowCompPoints(false);
                AllowCompPoints = false;
            } else
                EnableAllowCompPoints(true);
        }

        /// <summary>
        /// Falls back to the payment type that matches the selected pocket when nothing is checked:
        /// tournament money for a Tm pocket and cash for any other. With no selection, everything
        /// stays unchecked.
        /// </summary>
        private void CheckBuyIns() {
            if (!NoOneBuyInTypeChecked)
                return;

            if (SelectedPocketWallet == null)
                return;

            if (SelectedPocketWallet.Pocket.Equals(PocketType.Tm))
                AllowTournamentMoney = true;
            else
                AllowCash = true;
        }

        /// <summary>
        /// Lets other sections react to the new starting stack.
        /// </summary>
        private void OnChipsPerPlayerChanged() {
            messenger.Send(new ChipsPerPlayerChangedMessage(ChipsPerPlayer));
        }

        /// <summary>
        /// General wallets show all payment types, still subject to the feature switches. Other
        /// wallets hide them and clear tickets, tournament money and comp points, while cash is
        /// hidden but keeps its value. CheckBuyIns then restores a fallback if that clearing left
        /// nothing checked.
        /// </summary>
        private void ShowBuyIns() {
            var walletType = bean.Wallets[Wallet];
            if (WalletAttributes.General.Contains(walletType.WalletAttribute)) {
                AllowCashVisible = true;
                ShowAllowTickets(true);
                ShowAllowTournamentMoney(true);
                ShowAllowCompPoints(true);
            }
            else {
                AllowCashVisible = false;
                ShowAllowTickets(false);
                AllowTickets = false;
                ShowAllowTournamentMoney(false);
                ShowAllowCompPoints(false);
                AllowTournamentMoney = false;
                AllowCompPoints = false;
            }

            CheckBuyIns();
        }

        /// <summary>
        /// Order matters. SetCurrencyFormat must run before the broadcast so that the
        /// WalletChangedMessage carries the new MoneyFormat, and ShowBuyIns runs after the
        /// tournament-money rule so that it can clear what that rule leaves for non-general
        /// wallets.
        /// </summary>
        private void OnSelectedPocketWallet(PocketWallet pocketWallet) {
            CurrencyCode = pocketWallet.Caption;
            SetCurrencyFormat();
            SetMoneyDimensions();
            EnableAllowTournamentMoney();
            ShowBuyIns();
            messenger.Send(new WalletChangedMessage(pocketWallet, MoneyFormat));
        }

        /// <summary>
        /// Assumes a wallet is selected, which holds because it is called only from the
        /// selection-changed handler.
        /// </summary>
        private void SetCurrencyFormat() {
            MoneyFormat = provider.GetWalletFormat(SelectedPocketWallet.Pocket, SelectedPocketWallet.Wallet);
        }

        /// <summary>
        /// BuyIn errors are cleared whichever way the option changes. They return only when BuyIn
        /// is validated again, which then uses the new flag.
        /// </summary>
        private void OnGuaranteedPrizeChangedMessage(GuaranteedPrizeCheckedMessage message) {
            guaranteedPrizeChecked = message.OptionChecked;
            ClearErrors(nameof(BuyIn));
        }

        /// <summary>
        /// Each rule applies only to its own property name. A zero buy-in fails unless a guaranteed
        /// prize is set, a zero bounty fails only while the bounty is visible, and zero chips
        /// always fail.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName) {
            if (propertyName == nameof(BuyIn) && !guaranteedPrizeChecked && BuyIn == 0)
                yield return new ValidationError("Set buy-in prize or use additional GTD option to set up freeroll", false);
            if (propertyName == nameof(KnockoutBounty) && KnockoutBountyVisible && KnockoutBounty == 0)
                yield return new ValidationError(Resources.KNOCKOUT_BOUNTY_MUST_BE_POSITIVE, false);
            if (propertyName == nameof(ChipsPerPlayer) && ChipsPerPlayer == 0)
                yield return new ValidationError(Resources.CHIPS_PER_PLAYER_CANT_BE_NULL, false);
            // Comp points checked while they are switched off on the server produce a warning
            // rather than the plain errors above.
            if (propertyName==nameof(AllowCompPoints) && AllowCompPoints && !compPointsSettings.CompPointsEnabled)
                yield return new ValidationError(ErrorType.Warning,
                    Resources.COMP_POINTS_ARE_DISABLED_ON_SERVER, true, false);
        }
    }
}
