/*
 * Edits a prize-pool cash drop prize: a positive amount, a wallet picked through a single-select
 * wallet list, and a multiplier editor for each stake range. Init loads the wallet choices first;
 * then SetDefault or SetPrize fills in values. SetPrize replaces the multiplier editor, so any
 * read-only state has to be applied again to the new one. Save builds a new prize from the current
 * fields and adds multipliers only when IsDifferByStakes is set. Each wallet selection change is
 * passed on to the base class through SetWalletId.
 */
using System.Collections.Generic;
using System.Windows;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Multipliers;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.PrizePool.View
{
    internal class CashDropPrizePoolViewModel : CashDropPrizeViewModel
    {
        private readonly SessionContext context;

        private decimal amount;
        private MultipliersByStakesViewModel multipliersByStakesViewModel;
        /// <summary>
        /// This one specification object is shared by every WalletRangedValues built in this class.
        /// </summary>
        private readonly IValueSpecification multiplierSpecification = new AnyValueSpecification();
        /// <summary>
        /// A single range built from 0.01m and 0m; it seeds the first multiplier editor and is the
        /// fallback when SetPrize builds its editor.
        /// </summary>
        private readonly RangedValue[] defaultMultipliers = new[] { new RangedValue(0.01m, 0m) };

        public CashDropPrizePoolViewModel(SessionContext context)
        {
            this.context = context;
            WalletsViewModel = new WalletSingleSelectViewModel();
            // Keeps the base class's wallet in step with whatever the user selects in the list.
            WalletsViewModel.SelectedItemChanged += OnWalletIdChanged;

            // Building an editor here means MultipliersByStakesViewModel is never null, so
            // SetReadOnly and Save can use it before any SetPrize call.
            var multipliers = new WalletRangedValues(defaultMultipliers, multiplierSpecification, context);
            MultipliersByStakesViewModel = new MultipliersByStakesViewModel(multipliers, context);
        }

        public WalletSingleSelectViewModel WalletsViewModel { get; }

        public decimal Amount
        {
            get { return amount; }
            set { SetPropertyValue(ref amount, value); }
        }

        /// <summary>
        /// Reads and writes go straight through to WalletsViewModel; this class keeps no wallet
        /// field of its own.
        /// </summary>
        private BLBaseGUID WalletId
        {
            get { return WalletsViewModel.SelectedWallet; }
            set { WalletsViewModel.SelectWallet(value); }
        }

        public MultipliersByStakesViewModel MultipliersByStakesViewModel
        {
            get { return multipliersByStakesViewModel; }
            private set { SetPropertyValue(ref multipliersByStakesViewModel, value); }
        }

        public override void Init(ContestSettingBean bean)
        {
            base.Init(bean);
            WalletsViewModel.SetCurrencyCodes(bean.CurrencyWallets, bean.FormatProvider);
        }

        public override void SetDefault(ContestSettingBean bean)
        {
            // Only the wallet gets a default; Amount stays at its current value, which is 0 on a
            // fresh instance and fails validation.
            WalletId = bean.DefaultWalletId;
        }

        public override void SetPrize(CashDropPrize prize)
        {
            var prizePoolPrize = (CashDropPrizePoolPrize)prize;

            var amountObj = prizePoolPrize.PrizePool;
            Amount = amountObj.Value;
            WalletId = amountObj.Wallet;

            //multipliers may be empty at this point, but we have to override them in any case
            var multipliers = new WalletRangedValues(prizePoolPrize.Multipliers, defaultMultipliers, multiplierSpecification, context);
            // The replacement editor does not carry over the old one's read-only state, which is
            // why the check below is needed.
            MultipliersByStakesViewModel = new MultipliersByStakesViewModel(multipliers, context);

            if (IsReadOnly)
            {
                MultipliersByStakesViewModel.SetReadOnly();
            }
        }

        public override void SetReadOnly()
        {
            base.SetReadOnly();
            MultipliersByStakesViewModel.SetReadOnly();
        }

        public override CashDropPrize Save()
        {
            // The same IsDifferByStakes flag picks the prize type here and decides below whether
            // multipliers are written.
            var type = IsDifferByStakes ? CashDropPrizeType.PrizePoolDifferByStakes : CashDropPrizeType.PrizePool;
            var prize = new CashDropPrizePoolPrize(type) { PrizePool = new Money(Amount, WalletId, false) };

            if (IsDifferByStakes)
            {
                var multipliers = MultipliersByStakesViewModel.GetWalletRangedValues();
                // Only the ranges are copied into the prize; when the flag is off, edited
                // multipliers are left out.
                prize.SetMultipliers(multipliers.Ranges);
            }

            return prize;
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // This only tests for exact equality with zero, so 0.00m fails while any other value,
            // including -5m, passes here.
            if (propertyName == nameof(Amount) && Amount == 0m)
            {
                yield return new ValidationError("Value must be positive", false);
            }
        }

        private void OnWalletIdChanged(GuidItemViewModel itemViewModel)
        {
            // The argument is ignored; the wallet is read again from the list's current selection.
            SetWalletId(WalletId);
        }
    }
}
