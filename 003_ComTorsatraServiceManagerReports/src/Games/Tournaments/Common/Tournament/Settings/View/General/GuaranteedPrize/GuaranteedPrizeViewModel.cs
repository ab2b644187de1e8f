/*
 * Backs the guaranteed-prize tournament option: it holds the prize amount, the money format taken
 * from wallet messages, and a flag saying whether the payout table type is "Tickets for
 * surviving". CalcCheckOption treats any nonzero stored prize as checked, and InitCheckedOption
 * loads that amount. SaveInternal writes the amount back, and Reset writes zero. Changing the
 * checked state broadcasts a GuaranteedPrizeCheckedMessage. Validation of a checked option rejects
 * a zero amount and also rejects a payout table of type TicketsForSurviving.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.GuaranteedPrize
{
    class GuaranteedPrizeViewModel : BaseTournamentSettingOptionViewModel
    {
        /// <summary>
        /// Used both to subscribe in the constructor and to broadcast this option's checked state.
        /// </summary>
        private readonly IMessenger messenger;

        private decimal guaranteedPrize;
        private IMoneyFormat moneyFormat;

        /// <summary>
        /// Copied from the latest PayoutTableChangedMessage; only validation reads it.
        /// </summary>
        private bool isTicketsForSurvivingPayoutTableType;
        
        public GuaranteedPrizeViewModel(IMessenger messenger) : base(TounamentSettingOptionType.GuaranteedPrize)
        {
            this.messenger = messenger;
            // Both handlers only update view-model properties: the wallet handler sets the money
            // format and the payout handler sets the ticket flag.
            messenger.Register<WalletChangedMessage>(this, OnWalletChanged);
            messenger.Register<PayoutTableChangedMessage>(this, OnPayoutTableChanged);
        }

        public IMoneyFormat MoneyFormat
        {
            get { return moneyFormat; }
            set { SetPropertyValue(ref moneyFormat, value); }
        }
        
        public decimal GuaranteedPrize
        {
            get { return guaranteedPrize; }
            set { SetPropertyValue(ref guaranteedPrize, value); }
        }

        public bool IsTicketsForSurvivingPayoutTableType
        {
            get { return isTicketsForSurvivingPayoutTableType; }
            set { SetPropertyValue(ref isTicketsForSurvivingPayoutTableType, value); }
        }
        
        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_TOURNEY_GUARANTEED_START;

        private void SendGuaranteedPrizeChangedMessage()
        {
            messenger.Send(new GuaranteedPrizeCheckedMessage(OptionChecked));
        }
        
        private void OnPayoutTableChanged(PayoutTableChangedMessage message)
        {
            PayoutStructureType payoutTableType = message.PayoutTableType;
            // A TicketsForSurviving table sets the flag to true, and any other payout structure
            // sets it to false.
            IsTicketsForSurvivingPayoutTableType = payoutTableType == PayoutStructureType.TicketsForSurviving;
            // Validation reruns right away, so the conflict error follows a payout table change
            // even when the checked state does not change.
            Validate(nameof(IsTicketsForSurvivingPayoutTableType));
        }
        
        public override void SetDefault()
        {
            // A Regular tourney starts checked, and other types start unchecked; either way the
            // amount starts at 0, which fails validation while the option is checked.
            OptionChecked = bean.TourneyType == TourneyTypes.Regular;
            GuaranteedPrize = 0.0m;
        }
        
        private void OnWalletChanged(WalletChangedMessage message)
        {
            MoneyFormat = message.MoneyFormat;
        }

        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            // Any nonzero stored value, including a negative one, counts as checked, and exactly 0
            // counts as unchecked.
            return tournamentSetting.GuaranteedPrize != 0.0m;
        }

        protected override void InitCheckedOption(BLBaseTournamentSetting tournamentSetting)
        {
            GuaranteedPrize = tournamentSetting.GuaranteedPrize;
        }

        protected override void SaveInternal()
        {
            tournamentSetting.GuaranteedPrize = GuaranteedPrize;
        }

        protected override void Reset()
        {
            // Writing zero makes CalcCheckOption read the setting back as unchecked.
            tournamentSetting.GuaranteedPrize = 0.0m;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            if (!optionChecked)
            {
                // Unchecking clears the amount, while checking keeps whatever amount was already
                // entered.
                GuaranteedPrize = 0.0m;
            }
            
            // The message carries the OptionChecked property rather than the parameter.
            SendGuaranteedPrizeChangedMessage();
            // The ticket-payout conflict depends on the checked state, so it is checked again
            // here.
            Validate(nameof(IsTicketsForSurvivingPayoutTableType));
        }
        
        protected override IEnumerable<ValidationError> ValidatePropertyCheckedOption(string property)
        {
            switch (property)
            {
                // The guard matches only an amount of exactly 0; a negative amount produces no
                // error here.
                case nameof(GuaranteedPrize) when GuaranteedPrize == 0.0m:
                    yield return new ValidationError("Guaranteed prize must be greater than 0");
                    break;
                
                case nameof(IsTicketsForSurvivingPayoutTableType):
                {
                    // Any time the flag is set, this yields the error, whatever the amount.
                    if (IsTicketsForSurvivingPayoutTableType)
                        yield return new ValidationError("GTD cannot be enabled with 'Ticket for surviving' payout table.\r\n" +
                                                         "Number of tickets depends only on the number of surviving players and does not depend on the prize pool.");
                    break;
                }
            }
        }
    }
}
