/*
 * Exposes the flipout windfall option as a checkbox that maps directly onto
 * PokerWindfallSetting.Flipout: CalcCheckOption reads it, SaveInternal copies the checkbox into
 * it, and Reset clears it. The constructor subscribes to OptionEnabledMessage and
 * AllInOrFoldOptionCheckedMessage, using handlers defined in the base class. Whenever the base
 * reports a check change through OnCheckOption, this model broadcasts a
 * FlipoutOptionCheckedMessage on the same messenger.
 */
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Messages;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Services;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    internal class FlipoutAdditionalViewModel : WindfallOptionViewModel
    {
        private readonly IMessenger messenger;

        public FlipoutAdditionalViewModel(IMessenger messenger) : base(WindfallOptionType.Flipout)
        {
            this.messenger = messenger;
            // The subscriptions are tied to this instance as recipient, and the messenger is kept
            // so that OnCheckOption can publish on the same channel.
            messenger.Register<OptionEnabledMessage>(this, OnOptionEnabledMessage);
            messenger.Register<AllInOrFoldOptionCheckedMessage>(this, OnOptionCheckedMessage);
        }

        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_FLIPOUT;

        protected override bool CalcCheckOption(PokerWindfallSetting windfallSetting) => windfallSetting.Flipout;

        protected override void SaveInternal(PokerWindfallSetting windfallSetting)
        {
            // Saves the current checkbox state as is, whether true or false.
            windfallSetting.Flipout = OptionChecked;
        }

        protected override void Reset(PokerWindfallSetting windfallSetting)
        {
            windfallSetting.Flipout = false;
        }

        protected override void OnCheckOption(bool optionChecked)
        {
            // Publishes the new checked state to any subscriber of FlipoutOptionCheckedMessage on
            // this messenger.
            messenger.Send(new FlipoutOptionCheckedMessage(optionChecked));
        }
    }
}
