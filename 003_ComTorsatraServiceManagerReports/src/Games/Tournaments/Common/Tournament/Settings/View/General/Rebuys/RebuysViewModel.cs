/*
 * Backs the rebuys section of a tournament's general settings. When rebuys are enabled it loads
 * rebuy values from a tournament setting, and it writes them back on save or clears them on reset.
 * When rebuys are turned on with zero amounts, it fills defaults from the buy-in, fee and chip
 * counts that other sections send over the messenger. Which payment types (cash, tournament money,
 * comp points) are shown follows the selected wallet and the bean's feature flags, and the click
 * handlers turn one back on when none is left. Changes to the rebuy option and to rebuy levels are
 * broadcast to other sections, and validation enforces positive amounts and the multi-knockout
 * requirement.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Addon;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Knockout;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Shootout;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.CompPoints.Settings;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Rebuys
{
    internal class RebuysViewModel : BaseTournamentSettingOptionViewModel
    {
        /// <summary>
        /// Used both to receive other sections' messages and to send RebuysCheckedMessage and
        /// RebuyLevelsCheckedMessage.
        /// </summary>
        private readonly IMessenger messenger;

        /// <summary>
        /// Set from MultipleKnockoutCheckedMessage; when true, leaving rebuys unchecked fails
        /// ValidateUncheckedOption.
        /// </summary>
        private bool multipleKnockoutOptionChecked;

        /// <summary>
        /// Latest buy-in, fee and starting chips from other sections; they are used only as
        /// defaults when rebuys are turned on with zero amounts.
        /// </summary>
        private decimal buyIn;
        private decimal fee;
        private decimal chipsPerPlayer;

        /// <summary>
        /// Set through SetCompPointsSettings, which must happen before AllowCompPoints is
        /// validated, because that check reads it.
        /// </summary>
        private BLCompPointsSettings compPointsSettings;

        private bool rebuyForAllIn;

        private bool denyRebuysInPrizes;

        /// <summary>
        /// MaxRebuys is saved only while maxRebuysChecked is true; otherwise 0 is saved, and a
        /// stored 0 reloads as unchecked.
        /// </summary>
        private int maxRebuys;
        private bool maxRebuysChecked;

        /// <summary>
        /// Likewise, rebuyLevels is saved only while showRebuyLevels is true, and a 0 in the
        /// setting means levels are off.
        /// </summary>
        private int rebuyLevels;

        /// <summary>
        /// Time in whole seconds. It is saved as a TimeSpan and loaded back by truncating
        /// TotalSeconds, e.g. 90.5 s reloads as 90.
        /// </summary>
        private int rebuyTimeOut;

        private decimal rebuyPrizeFee;
        private decimal rebuyFee;
        /// <summary>
        /// totalCost is rebuyPrizeFee + rebuyFee, kept current by UpdateTotalCost; isZeroTotalCost
        /// records whether that sum is zero, for validation.
        /// </summary>
        private decimal totalCost;
        private bool isZeroTotalCost;
        private decimal rebuyChips;

        private bool allowCash;
        private string allowCashText;
        private bool allowCashVisible;

        private bool allowTournamentMoney;
        private string allowTournamentMoneyText;
        private bool allowTournamentMoneyVisible;

        private bool allowCompPoints;
        private string compPointsShortName;
        private bool allowCompPointsVisible;

        private bool showRebuyLevels;

        private string currencyCode;
        private IMoneyFormat moneyFormat;

        public RebuysViewModel(IMessenger messenger) : base(TounamentSettingOptionType.Rebuys)
        {
            this.messenger = messenger;

            // Each click command re-enables its own payment type when all three are off.
            ClickAllowCashCommand = new DelegateCommand(OnClickleAllowCash);
            ClickAllowTournamentMoneyCommand = new DelegateCommand(OnClickAllowTournamentMoney);
            ClickAllowCompPointsCommand = new DelegateCommand(OnClickAllowCompPoints);

            ShowRebuyLevelsCommand = new DelegateCommand(OnShowRebuyLevels);

            // Wallet, buy-in and chip messages feed cached state. Knockout and add-on messages
            // affect whether rebuys are valid or checked, and shootout goes to the base's
            // OnOptionCheckedMessage.
            messenger.Register<WalletChangedMessage>(this, OnWalletChanged);
            messenger.Register<BuyInFeeChangedMessage>(this, OnBuyInChanged);
            messenger.Register<ChipsPerPlayerChangedMessage>(this, OnChipsPerPlayerChanged);

            messenger.Register<MultipleKnockoutCheckedMessage>(this, OnMultipleKnockoutCheckedMessage);
            messenger.Register<ShootoutCheckedMessage>(this, OnOptionCheckedMessage);
            messenger.Register<AddonCheckedMessage>(this, OnAddonOptionChecked);
        }

        public ICommand ClickAllowCashCommand { get; }

        public ICommand ClickAllowTournamentMoneyCommand { get; }

        public ICommand ClickAllowCompPointsCommand { get; }
        
        public ICommand ShowRebuyLevelsCommand { get; }

        public bool RebuyForAllIn
        {
            get => rebuyForAllIn;
            set => SetPropertyValue(ref rebuyForAllIn, value);
        }

        public bool DenyRebuysInPrizes
        {
            get => denyRebuysInPrizes;
            set => SetPropertyValue(ref denyRebuysInPrizes, value);
        }

        public bool MaxRebuysChecked
        {
            get => maxRebuysChecked;
            set => SetPropertyValue(ref maxRebuysChecked, value);
        }

        public int MaxRebuys
        {
            get => maxRebuys;
            set => SetPropertyValue(ref maxRebuys, value);
        }

        public int RebuyLevels
        {
            get => rebuyLevels;

            set
            {
                // Only a real change broadcasts a new RebuyLevelsCheckedMessage, so setting the
                // same value sends nothing.
                if (SetPropertyValue(ref rebuyLevels, value))
                {
                    OnRebuyLevels();
                }
            }
        }

        public int RebuyTimeOut
        {
            get => rebuyTimeOut;
            set => SetPropertyValue(ref rebuyTimeOut, value);
        }

        private void OnRebuyLevels()
        {
            SendRebuyLevelsCheckedMessage();
        }

        public decimal RebuyPrizeFee
        {
            get => rebuyPrizeFee;

            set
            {
                // A change to either fee recomputes TotalCost, e.g. prize fee 10 and fee 1 give
                // 11.
                if (SetPropertyValue(ref rebuyPrizeFee, value))
                {
                    OnRebuyPrizeFee();
                }
            }
        }

        private void OnRebuyPrizeFee()
        {
            UpdateTotalCost();
        }

        public decimal RebuyFee
        {
            get => rebuyFee;

            set
            {
                if (SetPropertyValue(ref rebuyFee, value))
                {
                    OnRebuyFee();
                }
            }
        }

        private void OnRebuyFee()
        {
            UpdateTotalCost();
        }

        public decimal TotalCost
        {
            get => totalCost;
            set => SetPropertyValue(ref totalCost, value);
        }

        public decimal RebuyChips
        {
            get => rebuyChips;

            set
            {
                SetPropertyValue(ref rebuyChips, value);
            }
        }

        public bool AllowCash
        {
            get => allowCash;
            set => SetPropertyValue(ref allowCash, value);
        }

        public string AllowCashText
        {
            get => allowCashText;
            set => SetPropertyValue(ref allowCashText, value);
        }

        public bool AllowCashVisible
        {
            get => allowCashVisible;
            set => SetPropertyValue(ref allowCashVisible, value);
        }

        public bool AllowTournamentMoney
        {
            get => allowTournamentMoney;
            set => SetPropertyValue(ref allowTournamentMoney, value);
        }

        public string AllowTournamentMoneyText
        {
            get => allowTournamentMoneyText;
            set => SetPropertyValue(ref allowTournamentMoneyText, value);
        }

        public bool AllowTournamentMoneyVisible
        {
            get => allowTournamentMoneyVisible;
            set => SetPropertyValue(ref allowTournamentMoneyVisible, value);
        }

        public bool AllowCompPoints
        {
            get => allowCompPoints;
            set => SetPropertyValue(ref allowCompPoints, value);
        }

        public bool AllowCompPointsVisible
        {
            get => allowCompPointsVisible;
            set => SetPropertyValue(ref allowCompPointsVisible, value);
        }

        public string CompPointsShortName
        {
            get => compPointsShortName;
            set => SetPropertyValue(ref compPointsShortName, value);
        }

        public bool ShowRebuyLevels
        {
            get => showRebuyLevels;

            set
            {
                // Turning levels on or off is broadcast with the current RebuyLevels, in the same
                // way the count setter does.
                if (SetPropertyValue(ref showRebuyLevels, value))
                {
                    SendRebuyLevelsCheckedMessage();
                }
            }
        }

        public string CurrencyCode
        {
            get => currencyCode;
            set => SetPropertyValue(ref currencyCode, value);
        }

        public IMoneyFormat MoneyFormat
        {
            get => moneyFormat;
            set => SetPropertyValue(ref moneyFormat, value);
        }

        public bool IsZeroTotalCost
        {
            get => isZeroTotalCost;
            set => SetPropertyValue(ref isZeroTotalCost, value);
        }

        /// <summary>
        /// Only caches the values. Existing rebuy fees are not updated here; they are copied in
        /// OnCheckOption, and only when both are still zero.
        /// </summary>
        private void OnBuyInChanged(BuyInFeeChangedMessage message)
        {
            buyIn = message.BuyIn;
            fee = message.Fee;
        }

        private void OnChipsPerPlayerChanged(ChipsPerPlayerChangedMessage message)
        {
            chipsPerPlayer = message.ChipsPerPlayer;
        }

        private void OnMultipleKnockoutCheckedMessage(MultipleKnockoutCheckedMessage message)
        {
            multipleKnockoutOptionChecked = message.OptionChecked;
            // The flag affects only the unchecked-option rule, so OptionChecked is re-validated.
            Validate(nameof(OptionChecked));
        }

        private void OnAddonOptionChecked(AddonCheckedMessage message)
        {
            // Checking add-on forces rebuys on; unchecking add-on leaves rebuys as they are.
            if (message.OptionChecked)
            {
                OptionChecked = true;
                OnCheckOption(OptionChecked);
            }
        }

        /// <summary>
        /// Shortcut to the bean's pocket categories, used to look up the cash and tournament money
        /// captions for a wallet.
        /// </summary>
        private PocketWalletCategories PocketWalletCategories => bean.PocketWalletCategories;

        private void ShowAllowCompPoints(bool visible)
        {
            // Visible only when the comp-points feature is enabled in the bean and the caller
            // allows it; the tournament money method below works the same way.
            AllowCompPointsVisible = bean.CompPointsFeatureEnabled && visible;
        }

        private void ShowAllowTournamentMoney(bool visible)
        {
            AllowTournamentMoneyVisible = bean.TournamentMoneyFeatureEnabled && visible;
        }

        /// <summary>
        /// Falls back to cash when no payment type is allowed, e.g. after a non-general wallet
        /// clears tournament money and comp points.
        /// </summary>
        private void CheckBuyIns()
        {
            if (!NoOneBuyInTypeChecked)
            {
                return;
            }

            AllowCash = true;
        }

        private void OnWalletChanged(WalletChangedMessage message)
        {
            // The pocket's caption becomes the currency code shown beside amounts.
            var walletPocket = message.PocketWallet;

            CurrencyCode = walletPocket.Caption;
            MoneyFormat = message.MoneyFormat;

            // Looks up the wallet in the bean's wallet map by the pocket's wallet key, to decide
            // which payment types apply.
            var walletAttribute = bean.Wallets[walletPocket.Wallet].WalletAttribute;

            if (WalletAttributes.General.Contains(walletAttribute))
            {
                AllowCashVisible = true;
                ShowAllowTournamentMoney(true);
                ShowAllowCompPoints(true);
            }
            else
            {
                // Non-general wallets hide all three options and clear tournament money and comp
                // points. AllowCash keeps its value, so CheckBuyIns below may turn it on.
                AllowCashVisible = false;
                ShowAllowTournamentMoney(false);
                ShowAllowCompPoints(false);

                AllowCompPoints = false;
                AllowTournamentMoney = false;
            }

            // CheckBuyIns must follow the clearing above, or a wallet switch could leave no
            // payment type selected.
            CheckBuyIns();
            SetMoneyDimensions(walletPocket);
        }

        private void SetMoneyDimensions(PocketWallet walletPocket)
        {
            var walletGuid = walletPocket.Wallet;
            var walletAttribute = bean.Wallets[walletGuid].WalletAttribute;

            var cashCaption = PocketWalletCategories.Get(PocketType.Cash, walletGuid).Caption;
            // External wallets get " Cash" appended to the cash pocket caption.
            AllowCashText = walletAttribute.HasFlag(WalletAttribute.External) ? cashCaption + " Cash" : cashCaption;

            // The tournament money caption is refreshed only for general wallets with the feature
            // enabled; otherwise the previous text stays.
            if (WalletAttributes.General.Contains(walletAttribute))
            {
                if (bean.TournamentMoneyFeatureEnabled)
                {
                    AllowTournamentMoneyText = PocketWalletCategories.Get(PocketType.Tm, walletGuid).Caption;
                }
            }
        }

        /// <summary>
        /// Bound to ShowRebuyLevelsCommand; it flips the flag, and the setter broadcasts the
        /// change.
        /// </summary>
        private void OnShowRebuyLevels()
        {
            ShowRebuyLevels = !ShowRebuyLevels;
        }

        public void SetCompPointsSettings(BLCompPointsSettings compPointsSettings)
        {
            this.compPointsSettings = compPointsSettings;
        }

        private bool NoOneBuyInTypeChecked
        {
            get
            {
                // True when none of the three payment types is allowed.
                return !AllowCash && !AllowTournamentMoney && !AllowCompPoints;
            }
        }

        /// <summary>
        /// Re-enables cash if the click left no payment type allowed.
        /// </summary>
        private void OnClickleAllowCash()
        {
            if (NoOneBuyInTypeChecked)
            {
                AllowCash = true;
            }
        }

        private void OnClickAllowTournamentMoney()
        {
            if (NoOneBuyInTypeChecked)
            {
                AllowTournamentMoney = true;
            }
        }

        private void OnClickAllowCompPoints()
        {
            if (NoOneBuyInTypeChecked)
            {
                AllowCompPoints = true;
            }
        }

        private void UpdateTotalCost()
        {
            // The sum shown to the user, which validation checks for zero.
            TotalCost = RebuyPrizeFee + RebuyFee;
        }

        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_TOURNEY_RE_BUY_START;

        public override void Load(TournamentSettingsBean bean)
        {
            // Runs first. The visibility calls below read the bean's feature flags, and the wallet
            // handler can later hide the options again.
            base.Load(bean);

            CompPointsShortName = bean.CompPointsShortName;

            ShowAllowTournamentMoney(true);
            ShowAllowCompPoints(true);
        }

        public override void SetDefault()
        {
            // Defaults leave rebuys off. RebuyLevels and MaxRebuys start at 1 but are saved as 0
            // until their checkboxes are on, and the timeout defaults to 15 seconds.
            OptionChecked = false;

            RebuyPrizeFee = decimal.Zero;
            RebuyFee = decimal.Zero;
            RebuyChips = decimal.Zero;

            AllowCash = true;
            AllowTournamentMoney = false;
            AllowCompPoints = false;

            ShowRebuyLevels = false;
            RebuyLevels = 1;
            RebuyTimeOut = 15;
            RebuyForAllIn = false;
            DenyRebuysInPrizes = false;
            MaxRebuysChecked = false;
            MaxRebuys = 1;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            if (optionChecked)
            {
                // Turning rebuys on pre-fills zero amounts. Chips copy the starting stack, and the
                // fees copy the buy-in and fee only when both are zero, e.g. buy-in 10 and fee 1
                // give prize fee 10, fee 1 and total 11.
                if (RebuyChips == decimal.Zero)
                {
                    RebuyChips = chipsPerPlayer;
                }

                if (RebuyPrizeFee == decimal.Zero && RebuyFee == decimal.Zero)
                {
                    RebuyPrizeFee = buyIn;
                    RebuyFee = fee;
                }
            }

            // Sends the OptionChecked property rather than the argument, then re-sends the levels
            // state so listeners see levels cleared when rebuys are off.
            messenger.Send(new RebuysCheckedMessage(OptionChecked));
            SendRebuyLevelsCheckedMessage();
        }

        private void SendRebuyLevelsCheckedMessage()
        {
            // When rebuys are off, the parameterless message is sent (option unchecked, no
            // levels); when they are on, the message carries whether levels apply and the count.
            messenger.Send(OptionChecked ? new RebuyLevelsCheckedMessage(ShowRebuyLevels, RebuyLevels) : new RebuyLevelsCheckedMessage());
        }

        /// <summary>
        /// Rebuys count as checked when the setting's EnableRebuys flag is set.
        /// </summary>
        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            return tournamentSetting.EnableRebuys;
        }

        protected override void InitCheckedOption(BLBaseTournamentSetting tournamentSetting)
        {
            RebuyPrizeFee = tournamentSetting.RebuyPrizeFee;
            RebuyFee = tournamentSetting.RebuyFee;
            RebuyChips = tournamentSetting.RebuyChips;

            // A stored level count of 0 means levels were off. ShowRebuyLevels is set before
            // RebuyLevels, and each change sends a levels message.
            ShowRebuyLevels = tournamentSetting.RebuyLevels != 0;
            RebuyLevels = tournamentSetting.RebuyLevels;
            RebuyTimeOut = (int)tournamentSetting.RebuyTimeOut.TotalSeconds;
            RebuyForAllIn = tournamentSetting.RebuyForAllIn;
            DenyRebuysInPrizes = tournamentSetting.DenyRebuysInPrizes;

            // Same convention here: a stored rebuy count of 0 loads as the max-rebuys checkbox
            // unchecked.
            MaxRebuysChecked = tournamentSetting.RebuyCount != 0;
            MaxRebuys = tournamentSetting.RebuyCount;

            AllowCash = tournamentSetting.AllowRebuyCash;
            // Tournament money and comp points load as allowed only if their feature is enabled in
            // the bean, and SaveInternal applies the same gate.
            AllowTournamentMoney = bean.TournamentMoneyFeatureEnabled && tournamentSetting.AllowRebuyTournamentMoney;
            AllowCompPoints = bean.CompPointsFeatureEnabled && tournamentSetting.AllowRebuyCompPoints;
        }

        protected override void SaveInternal()
        {
            tournamentSetting.RebuyPrizeFee = RebuyPrizeFee;
            tournamentSetting.RebuyFee = RebuyFee;
            tournamentSetting.RebuyChips = RebuyChips;
            tournamentSetting.RebuyForAllIn = RebuyForAllIn;
            tournamentSetting.DenyRebuysInPrizes = DenyRebuysInPrizes;
            // Unchecked levels or max rebuys are saved as 0, which InitCheckedOption reads back as
            // unchecked.
            tournamentSetting.RebuyLevels = ShowRebuyLevels ? RebuyLevels : 0;
            tournamentSetting.RebuyCount = MaxRebuysChecked ? MaxRebuys : 0;
            tournamentSetting.AllowRebuyCash = AllowCash;
            tournamentSetting.AllowRebuyTournamentMoney = bean.TournamentMoneyFeatureEnabled && AllowTournamentMoney;
            tournamentSetting.AllowRebuyCompPoints = bean.CompPointsFeatureEnabled && AllowCompPoints;
            // Seconds become a TimeSpan, e.g. 15 gives 00:00:15.
            tournamentSetting.RebuyTimeOut = new TimeSpan(0, 0, RebuyTimeOut);
        }

        protected override void Reset()
        {
            // Clears every rebuy field on the setting except RebuyTimeOut, which keeps its last
            // value.
            tournamentSetting.RebuyPrizeFee = decimal.Zero;
            tournamentSetting.RebuyFee = decimal.Zero;
            tournamentSetting.RebuyChips = decimal.Zero;
            tournamentSetting.RebuyLevels = 0;
            tournamentSetting.RebuyCount = 0;
            tournamentSetting.RebuyForAllIn = false;
            tournamentSetting.DenyRebuysInPrizes = false;
            tournamentSetting.AllowRebuyCash = false;
            tournamentSetting.AllowRebuyTournamentMoney = false;
            tournamentSetting.AllowRebuyCompPoints = false;
        }

        protected override IEnumerable<ValidationError> ValidatePropertyCheckedOption(string property)
        {
            switch (property)
            {
                // Fee validation yields no error itself. It recomputes TotalCost, and a zero sum
                // is reported under IsZeroTotalCost instead.
                case nameof(RebuyPrizeFee):
                case nameof(RebuyFee):
                {
                    UpdateTotalCost();
                    break;
                }
                case nameof(RebuyChips):
                {
                    if (RebuyChips == decimal.Zero)
                    {
                        yield return new ValidationError(Resources.REBUY_AMOUNT_MUST_BE_POSITIVE);
                    }

                    break;
                }
                case nameof(RebuyLevels):
                {
                    // A zero level count is an error only while levels are shown, and the same
                    // holds for MaxRebuys below.
                    if (ShowRebuyLevels && RebuyLevels == 0)
                    {
                        yield return new ValidationError(Resources.ALLOWED_REBUY_LEVELS_MUST_BE_POSTIVE);
                    }

                    break;
                }
                case nameof(RebuyTimeOut):
                {
                    // A timeout of 0 seconds is rejected.
                    if (RebuyTimeOut == 0)
                    {
                        yield return new ValidationError("Time to rebuy when player lost all chips must be greater than 0");
                    }

                    break;
                }
                case nameof(MaxRebuys):
                {
                    if (MaxRebuysChecked && MaxRebuys == 0)
                    {
                        yield return new ValidationError(Resources.MAX_REBUYS_MUST_BE_POSITIVE);
                    }

                    break;
                }
                case nameof(AllowCompPoints):
                {
                    // Comp points allowed while comp points are disabled on the server give a
                    // warning, not an error.
                    if (AllowCompPoints && !compPointsSettings.CompPointsEnabled)
                    {
                        yield return new ValidationError(ErrorType.Warning, Resources.COMP_POINTS_ARE_DISABLED_ON_SERVER);
                    }
                    break;
                }
                case nameof(TotalCost):
                {
                    // The zero check is copied into IsZeroTotalCost, whose own case below reports
                    // the error; e.g. both fees at 0 give a total of 0 and that error.
                    IsZeroTotalCost = TotalCost == decimal.Zero;

                    break;
                }
                case nameof(IsZeroTotalCost):
                {
                    if (IsZeroTotalCost)
                    {
                        yield return new ValidationError(Resources.REBUY_MUST_BE_POSITIVE);
                    }

                    break;
                }
            }
        }

        protected override IEnumerable<ValidationError> ValidateUncheckedOption()
        {
            // With rebuys unchecked, this is the only rule, and it fails while multiple knockout
            // is checked.
            if (multipleKnockoutOptionChecked)
            {
                yield return new ValidationError("Rebuys are required for multi knockout (KO) tournaments");
            }
        }
    }
}
