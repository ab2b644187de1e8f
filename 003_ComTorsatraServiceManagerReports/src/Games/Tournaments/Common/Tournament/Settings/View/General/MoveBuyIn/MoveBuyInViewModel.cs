/*
 * Edits the tournament option that moves part of each buy-in to the House, and keeps the amount
 * the user entered in BuyInToMove. Three messenger subscriptions bring in state from other parts
 * of the settings editor. The wallet decides IsPlayMoney and the money format, the buy-in fee sets
 * the upper bound, and the payout table type flags tickets-for-surviving. Each handler revalidates
 * the property it affects, so errors show as soon as a related setting changes. Saving marks the
 * prize pool usage as House and stores the amount, while resetting clears the amount and can hand
 * the pool back to Self.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.MoveBuyIn
{
    internal class MoveBuyInViewModel : BaseTournamentSettingOptionViewModel
    {
        /// <summary>
        /// Upper bound for BuyInToMove, taken from the last buy-in message. It is zero when the
        /// buy-in is zero, which turns the range check off.
        /// </summary>
        private decimal buyInToMoveMax;

        private decimal buyIn;

        private bool isTicketsForSurvivingPayoutTable;

        private bool isPlayMoney;

        decimal buyInToMove;

        IMoneyFormat moneyFormat;

        /// <summary>
        /// Smallest amount accepted once a non-zero buy-in is known; for example, 0.005 fails.
        /// </summary>
        private static readonly decimal MIN_BUY_IN_TO_MOVE = 0.01m;

        public MoveBuyInViewModel(IMessenger messenger) : base(TounamentSettingOptionType.MoveBuyIn)
        {
            messenger.Register<WalletChangedMessage>(this, OnWalletChanged);
            messenger.Register<BuyInFeeChangedMessage>(this, OnBuyInChanged);
            messenger.Register<PayoutTableChangedMessage>(this, OnPayoutTableChanged);
        }

        public decimal BuyInToMove
        {
            get
            {
                return buyInToMove;
            }

            set
            {
                SetPropertyValue(ref buyInToMove, value);
            }
        }

        public IMoneyFormat MoneyFormat
        {
            get
            {
                return moneyFormat;
            }

            set
            {
                SetPropertyValue(ref moneyFormat, value);
            }
        }

        public bool IsPlayMoney
        {
            get => isPlayMoney;
            set => SetPropertyValue(ref isPlayMoney, value);
        }

        private void ValidateBuyInToMove()
        {
            Validate(nameof(BuyInToMove));
        }

        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_TOURNEY_MOVE_BUYIN_START;

        private void OnWalletChanged(WalletChangedMessage message)
        {
            var pocketWallet = message.PocketWallet;
            // A null pocket wallet leaves wallet null, which the next line treats as not play
            // money.
            BLWalletType wallet = (pocketWallet != null) ? bean.Wallets[pocketWallet.Wallet] : null;

            IsPlayMoney = wallet != null && wallet.WalletAttribute.HasFlag(WalletAttribute.PlayMoney);

            // Revalidated here because the play-money error depends only on the wallet.
            Validate(nameof(IsPlayMoney));

            MoneyFormat = message.MoneyFormat;
        }

        private void OnBuyInChanged(BuyInFeeChangedMessage message)
        {
            buyIn = message.BuyIn;
            // Both branches yield the buy-in itself; with a buy-in of 10, the allowed range
            // becomes 0.01 to 10.
            buyInToMoveMax = buyIn != decimal.Zero ? buyIn : decimal.Zero;
            ValidateBuyInToMove();
        }

        private void OnPayoutTableChanged(PayoutTableChangedMessage message)
        {
            PayoutStructureType payoutTableType = message.PayoutTableType;
            // Kept for validation, CalcCheckOption and Reset, which all behave differently for
            // this payout table type.
            isTicketsForSurvivingPayoutTable = payoutTableType == PayoutStructureType.TicketsForSurviving;

            ValidateBuyInToMove();
        }

        public override void SetDefault()
        {
            OptionChecked = false;
            BuyInToMove = decimal.Zero;
        }

        #region Base implementation.
        /// <summary>
        /// Toggling the option reruns the play-money check, so that error appears or clears along
        /// with the checkbox.
        /// </summary>
        protected override void OnCheckOption(bool optionChecked)
        {
            Validate(nameof(IsPlayMoney));
        }

        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            // A House prize pool under a tickets-for-surviving table does not count as this option
            // being on.
            return tournamentSetting.PrizePoolUsage == TournamentPrizePoolUsageType.House
                && !isTicketsForSurvivingPayoutTable;
        }

        protected override void InitCheckedOption(BLBaseTournamentSetting tournamentSetting)
        {
            BuyInToMove = tournamentSetting.BuyInToMove;
        }

        protected override void SaveInternal()
        {
            // Saving writes both values, and House usage is what CalcCheckOption later reads back
            // as checked.
            tournamentSetting.PrizePoolUsage = TournamentPrizePoolUsageType.House;
            tournamentSetting.BuyInToMove = BuyInToMove;
        }

        protected override void Reset()
        {
            tournamentSetting.BuyInToMove = decimal.Zero;
            // Under a tickets-for-surviving table the prize pool usage is left unchanged;
            // otherwise it reverts to Self.
            if (!isTicketsForSurvivingPayoutTable)
            {
                tournamentSetting.PrizePoolUsage = TournamentPrizePoolUsageType.Self;
            }
        }

        protected override IEnumerable<ValidationError> ValidatePropertyCheckedOption(string property)
        {
            switch (property)
            {
                case nameof(BuyInToMove):
                    {
                        // Trace with a buy-in of 0: this error is reported, and the range check is
                        // skipped because the maximum is also 0. With a buy-in of 10, values of 12
                        // or 0.005 give the range error, while 10 passes.
                        if (buyIn == decimal.Zero)
                        {
                            yield return new ValidationError("There is nothing to move to House in freeroll tournament('buy-in prize' is zero)");
                        }
                        if (buyInToMoveMax != decimal.Zero)
                        {
                            if (BuyInToMove < MIN_BUY_IN_TO_MOVE || BuyInToMove > buyInToMoveMax)
                            {
                                yield return new ValidationError("Not enough buy-ins to move them to House\r\n'Move buy-in' must be less than 'buy-in prize'");
                            }
                        }
                        // Reported in addition to any earlier errors, since these cases can occur
                        // together.
                        if (isTicketsForSurvivingPayoutTable)
                        {
                            yield return new ValidationError("'Move buy-ins' cannot be enabled for 'Ticket for surviving' payout table.\r\nTournament automatically moves all buy-ins due to Time-limited settings");
                        }
                        break;
                    }
                case nameof(IsPlayMoney):
                    if (IsPlayMoney)
                    {
                        yield return new ValidationError("Move buy-ins' cannot be enabled for Play Money tournaments");
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
