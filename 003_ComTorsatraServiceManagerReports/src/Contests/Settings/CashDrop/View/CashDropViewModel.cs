/*
 * Edit model for the cash drop contest settings, moving values between the screen and
 * CashDropContestSettingParameters. SetDefault or SetParameters fills the properties, and Save
 * builds a new parameters object from them. Fee, Pot and MaxFee are checked against each other in
 * ValidateProperty, and changing Fee or Pot re-validates the dependent field. The wallet-ranged
 * points multipliers are kept in a private field that SetParameters seeds and the non-modal
 * multipliers window replaces when it is saved. Save writes that field only when
 * IsPointsMultipliers is on.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Constants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Parameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.Reports.Properties;
using System.Windows.Input;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Helpers;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDrop.View
{
    class CashDropViewModel : ContestParametersViewModel, IGamesFilterViewModelContainer, IPlayersFilterViewModelContainer
    {
        /// <summary>
        /// Instance field initializers run before this body, so defaultMultipliers is already
        /// filled when it seeds walletPointsMultipliers.
        /// </summary>
        public CashDropViewModel(
            CurrencySingleSelectViewModel currencyViewModel,
            AccessRuleSingleSelectionViewModel jackpotTableAccessRuleViewModel,
            GamesFilterViewModel gamesFilterViewModel,
            AccessRuleSingleSelectionViewModel accessRulesViewModel,
            SessionContext context)
        {
            this.context = context;
            walletPointsMultipliers = new WalletRangedValues(defaultMultipliers, new AnyValueSpecification(), context);

            IDictionary<CashDropPayoutDateType, string> payoutTypes = new Dictionary<CashDropPayoutDateType, string>
            {
                { CashDropPayoutDateType.Manual, "Pay prize manually" },
                { CashDropPayoutDateType.Immediate, "Immediately after contest closed" },
                { CashDropPayoutDateType.NextDay, "Next day after contest closed" },
                { CashDropPayoutDateType.NearestWeekday, "Specified day of week after contest closed" }
            };

            PayoutDateTypes = ComboUtils.GetItemViewModels(payoutTypes);
            CurrencyViewModel = currencyViewModel;
            // Subscribed before any SelectWallet call, so MoneyFormat follows every wallet chosen
            // later in SetDefault or SetParameters.
            CurrencyViewModel.SelectedItemChanged += SetCurrencyFormat;
            JackpotTableAccessRuleViewModel = jackpotTableAccessRuleViewModel;
            WeekDays = ComboUtils.GetItemViewModels(DateTimeConstants.WeekDays);
            OpenMultipliersCommand = new DelegateCommand(OpenMultipliers);
            GamesFilterViewModel = gamesFilterViewModel;
            AccessRulesViewModel = accessRulesViewModel;
        }

        public CurrencySingleSelectViewModel CurrencyViewModel
        {
            get { return currencyViewModel; }
            private set { SetPropertyValue(ref currencyViewModel, value); }
        }

        public IMoneyFormat MoneyFormat
        {
            get { return moneyFormat; }
            private set { SetPropertyValue(ref moneyFormat, value); }
        }

        public decimal Fee
        {
            get {return fee;}
            set
            {
                // Re-validation of MaxFee runs only when the value actually changed, because
                // SetPropertyValue's result gates it.
                if (SetPropertyValue(ref fee, value))
                {
                    OnFeeChanged();
                }
            }
        }

        public decimal Pot
        {
            get { return pot; }
            set
            {
                // A changed Pot re-validates Fee, since the rule Pot >= Fee is reported on the Fee
                // field.
                if (SetPropertyValue(ref pot, value))
                {
                    OnPotChanged();
                }
            }
        }

        public decimal MaxFee
        {
            get { return maxFee; }
            set { SetPropertyValue(ref maxFee, value); }
        }

        public AccessRuleSingleSelectionViewModel JackpotTableAccessRuleViewModel { get; }

        public ObservableCollection<ItemViewModel<CashDropPayoutDateType>> PayoutDateTypes
        {
            get { return payoutDateTypes; }
            set { SetPropertyValue(ref payoutDateTypes, value); }
        }

        public CashDropPayoutDateType PayoutDateType
        {
            get { return payoutDateType; }
            set { SetPropertyValue(ref payoutDateType, value); }
        }

        public TimeSpan NextDayTime
        {
            get { return nextDayTime; }
            set { SetPropertyValue(ref nextDayTime, value); }
        }

        public ObservableCollection<ItemViewModel<int>> WeekDays
        {
            get { return weekDays; }
            set { SetPropertyValue(ref weekDays, value); }
        }

        public int NearestWeekDay
        {
            get { return nearestWeekDay; }
            set { SetPropertyValue(ref nearestWeekDay, value); }
        }

        public TimeSpan NearestWeekdayTime
        {
            get { return nearestWeekdayTime; }
            set { SetPropertyValue(ref nearestWeekdayTime, value); }
        }

        public bool IsPointsMultipliers
        {
            get { return isPointsMultipliers; }
            set { SetPropertyValue(ref isPointsMultipliers, value); }
        }

        public ICommand OpenMultipliersCommand { get; }

        public bool FilterByNumberOfHands
        {
            get { return filterByNumberOfHands; }
            set { SetPropertyValue(ref filterByNumberOfHands, value); }
        }

        public int NumberOfHands
        {
            get { return numberOfHands; }
            set { SetPropertyValue(ref numberOfHands, value); }
        }

        public bool FilterByGenerateRake
        {
            get { return filterByGenerateRake; }
            set { SetPropertyValue(ref filterByGenerateRake, value); }
        }

        public decimal GenerateRake
        {
            get { return generateRake; }
            set { SetPropertyValue(ref generateRake, value); }
        }

        public bool FilterByPlayerAccessRule
        {
            get { return filterByPlayerAccessRule; }
            set { SetPropertyValue(ref filterByPlayerAccessRule, value); }
        }
        public AccessRuleSingleSelectionViewModel AccessRulesViewModel { get; }

        public bool FilterByTableAccessRule
        {
            get { return filterByTableAccessRule; }
            set { SetPropertyValue(ref filterByTableAccessRule, value); }
        }

        public GamesFilterViewModel GamesFilterViewModel { get; }

        /// <summary>
        /// MaxFee's rule compares it to Fee, so its error must be refreshed whenever Fee moves.
        /// </summary>
        private void OnFeeChanged()
        {
            Validate(nameof(MaxFee));
        }

        private void OnPotChanged()
        {
            Validate(nameof(Fee));
        }

        /// <summary>
        /// Derives the display format from the pocket and wallet of the newly selected currency
        /// item.
        /// </summary>
        private void SetCurrencyFormat(PocketWallet pocketWallet)
        {
            MoneyFormat = context.ServerFormatProvider.GetWalletFormat(pocketWallet.Pocket, pocketWallet.Wallet);
        }

        public override bool RegistrationRequiredEnabled { get { return false; } }

        public override WebDocPage DocLink => WebDocPages.DOCS_URL_CONTESTS_CASHDROP_START;

        /// <summary>
        /// Pot is set last, so its cascade validates Fee against the final Pot; 0.01 &lt;= 0.02 and
        /// MaxFee 0.01 &gt;= Fee 0.01, so the defaults pass every rule. First() requires WeekDays
        /// to be non-empty.
        /// </summary>
        public override void SetDefault(ContestSettingBean bean)
        {
            Fee = 0.01m;
            MaxFee = 0.01m;
            Pot = 0.02m;
            CurrencyViewModel.SelectWallet(bean.DefaultWalletId);
            PayoutDateType = CashDropPayoutDateType.Immediate;
            NearestWeekDay = WeekDays.First().Key;
        }

        public override void SetParameters(ContestSettingParameters contestSettingParameters)
        {
            // The cast throws InvalidCastException if another parameters type is passed in.
            var parameters = (CashDropContestSettingParameters)contestSettingParameters;
            Fee = parameters.JackpotFee;
            Pot = parameters.JackpotPartOfPot;
            MaxFee = parameters.JackpotMaxFee;
            CurrencyViewModel.SelectWallet(parameters.JackpotWalletType);
            JackpotTableAccessRuleViewModel.SelectedKey = parameters.TableAccessRule;
            PayoutDateType = parameters.PayoutDateType;
            // Only the time fields for the stored payout type are loaded; the others keep their
            // current values.
            if (PayoutDateType == CashDropPayoutDateType.NextDay)
            {
                NextDayTime = parameters.PayoutDayTime;
            }
            else if (payoutDateType == CashDropPayoutDateType.NearestWeekday)
            {
                NearestWeekDay = parameters.PayoutWeekDay;
                NearestWeekdayTime = parameters.PayoutDayTime;
            }
            IsPointsMultipliers = parameters.DifferPayoutByTableStake;
            // Loaded whether or not DifferPayoutByTableStake is on, so the ranges stay available
            // if the user enables multipliers later.
            walletPointsMultipliers = walletPointsMultipliers.WithRanges(parameters.PointsMultipliers);
            FilterByNumberOfHands = parameters.FilterByNumberOfHands;
            NumberOfHands = parameters.NumberOfHands;
            FilterByGenerateRake = parameters.FilterByGeneratedRake;
            GenerateRake = parameters.GeneratedRake;
            FilterByPlayerAccessRule = parameters.FilterByPlayerAccessRule;
            FilterByTableAccessRule = parameters.FilterByTableAccessRule;
        }

        private void OpenMultipliers()
        {
            // The factory receives IsReadOnly, and the window is shown without blocking. The Saved
            // handler replaces walletPointsMultipliers, so a later Save picks up the edited
            // ranges.
            PointsMultipliersViewModel viewModel = new PointsMultipliersViewModelFactory(context).CashDrop(walletPointsMultipliers, IsReadOnly);
            viewModel.Saved += _ => walletPointsMultipliers = viewModel.GetPointsMultipliers();
            var window = new PointsMultipliersWindow(viewModel);
            window.Show();
        }

        public override ContestSettingParameters Save()
        {
            // Counts and rake are zeroed when their filter is off. An access-rule filter is stored
            // as on only if a rule is actually selected.
            var parameters = new CashDropContestSettingParameters
            {
                JackpotFee = Fee,
                JackpotPartOfPot = Pot,
                JackpotMaxFee = MaxFee,
                JackpotWalletType = CurrencyViewModel.Wallet,
                TableAccessRule = JackpotTableAccessRuleViewModel.SelectedKey,
                PayoutDateType = PayoutDateType,
                DifferPayoutByTableStake = IsPointsMultipliers,
                FilterByNumberOfHands = FilterByNumberOfHands,
                NumberOfHands = FilterByNumberOfHands ? NumberOfHands : 0,
                FilterByGeneratedRake = FilterByGenerateRake,
                GeneratedRake = FilterByGenerateRake ? GenerateRake : 0,
                FilterByPlayerAccessRule = FilterByPlayerAccessRule && !(AccessRulesViewModel.SelectedKey is null),
                FilterByTableAccessRule = FilterByTableAccessRule && !(JackpotTableAccessRuleViewModel.SelectedKey is null)
            };

            // Mirrors SetParameters: only the fields of the chosen payout type are written.
            if (PayoutDateType == CashDropPayoutDateType.NextDay)
            {
                parameters.PayoutDayTime = NextDayTime;
            }
            else if (payoutDateType == CashDropPayoutDateType.NearestWeekday)
            {
                parameters.PayoutWeekDay = NearestWeekDay;
                parameters.PayoutDayTime = NearestWeekdayTime;
            }

            if (IsPointsMultipliers)
            {
                parameters.SetPointsMultipliers(walletPointsMultipliers.Ranges);
            }

            // These resets run after the parameters are built, so they change only this view
            // model's selection, not the returned object.
            if (!FilterByPlayerAccessRule)
            {
                AccessRulesViewModel.SelectedKey = null;
            }

            if (!FilterByTableAccessRule)
            {
                JackpotTableAccessRuleViewModel.SelectedKey = null;
            }

            return parameters;
        }

        /// <summary>
        /// Each check yields separately, so one property can report two errors. For example, Fee
        /// 0.05 with Pot 0.02 gives the Fee-less-than-pot error, and Fee 0 gives the empty error.
        /// Fee 0 with Pot 0 gives only the empty error, because Pot is not less than Fee.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(Fee))
            {
                if (Fee == 0)
                {
                    yield return new ValidationError(Resources.VALUE_CANT_BE_EMPTY, false);
                }
                if (Pot < Fee)
                {
                    yield return new ValidationError(Resources.CASH_DROP_VALIDATION_FEE_LESS_POT, false);
                }
            }
            if (propertyName == nameof(Pot))
            {
                if (Pot == 0)
                {
                    yield return new ValidationError(Resources.VALUE_CANT_BE_EMPTY, false);
                }
            }
            if (propertyName == nameof(MaxFee))
            {
                if (MaxFee == 0)
                {
                    yield return new ValidationError(Resources.VALUE_CANT_BE_EMPTY, false);
                }
                if (MaxFee < Fee)
                {
                    yield return new ValidationError(Resources.CASH_DROP_VALIDATION_MAX_FEE_GREATER_FEE, false);
                }
            }
        }

        readonly SessionContext context;
        CurrencySingleSelectViewModel currencyViewModel;
        decimal fee;
        decimal maxFee;
        IMoneyFormat moneyFormat;
        decimal pot;
        ObservableCollection<ItemViewModel<CashDropPayoutDateType>> payoutDateTypes;
        CashDropPayoutDateType payoutDateType;
        TimeSpan nextDayTime;
        ObservableCollection<ItemViewModel<int>> weekDays;
        int nearestWeekDay;
        TimeSpan nearestWeekdayTime;
        bool isPointsMultipliers;
        WalletRangedValues walletPointsMultipliers;
        bool filterByNumberOfHands;
        int numberOfHands;
        bool filterByGenerateRake;
        decimal generateRake;
        bool filterByPlayerAccessRule;
        bool filterByTableAccessRule;

        /// <summary>
        /// A single RangedValue(0.01, 1) seeds the multipliers until SetParameters or the window
        /// supplies real ranges.
        /// </summary>
        readonly RangedValue[] defaultMultipliers = new[]
        {
            new RangedValue(0.01m, 1m)
        };
    }
}
