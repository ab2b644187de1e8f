/*
 * Holds the cap option: a decimal cap amount whose changes are broadcast as CapChangedMessage, and
 * a money format taken from the latest wallet change. It subscribes to messages that enable or
 * disable the option and to one that makes it required. After a required change the cap is
 * revalidated. A ticked option with a zero cap fails validation.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.CheckOption;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common.Messages;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Cap
{
    internal class CapAdditionalViewModel : BasePokerTableGroupOptionViewModel
    {
        private decimal cap;
        private IMoneyFormat moneyFormat;

        public CapAdditionalViewModel(IMessenger messenger)
            : base(messenger, PokerTableGroupOptionType.Cap)
        {
            // The tooltip is set once here and stays the same, whatever disables the option.
            DisabledOptionTooltip = "Cap limits the amount each player can wager per hand\n"
                + "Not available for fixed limit games";
            
            messenger.Register<WalletChangedMessage>(this, OnWalletChanged);
            messenger.Register<CapOptionEnabledMessage>(this, OnOptionEnabledChanged);
            messenger.Register<CapOptionRequiredMessage>(this, OnCapRequired);
        }

        private void OnCapRequired(CapOptionRequiredMessage obj)
        {
            EnableRequiredOption(obj.CapRequired);
            // Cap is revalidated right after the required state changes, so its error reflects the
            // new state without waiting for an edit.
            Validate(nameof(Cap));
        }

        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_POKER_TABLE_CAP;

        public decimal Cap
        {
            get => cap;
            set
            {
                if (SetPropertyValue(ref cap, value))
                {
                    // Broadcast only on a real change, not when the same value is set again.
                    OnCapChanged();
                }
            }
        }

        private void OnCapChanged()
        {
            messenger.Send(new CapChangedMessage(Cap));
        }

        public IMoneyFormat MoneyFormat
        {
            get => moneyFormat;
            private set => SetPropertyValue(ref moneyFormat, value);
        }

        private void OnWalletChanged(WalletChangedMessage obj)
        {
            MoneyFormat = obj.MoneyFormat;
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(Cap))
            {
                // Example: ticked with Cap 0 gives "Cap required"; unticked with Cap 0 gives no
                // error.
                if (OptionChecked && Cap == 0)
                {
                    yield return new("Cap required");
                }
            }
        }
    }
}
