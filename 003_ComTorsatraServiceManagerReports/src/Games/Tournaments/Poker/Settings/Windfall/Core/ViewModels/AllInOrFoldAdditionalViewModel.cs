/*
 * Binds the windfall all-in-or-fold option to the boolean AllInOrFold field of a setting. It
 * listens for option-enabled and flipout-checked messages, and their handlers come from the base
 * class. When the user toggles the option, it broadcasts the new state as an
 * AllInOrFoldOptionCheckedMessage.
 */
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Messages;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Services;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    internal class AllInOrFoldAdditionalViewModel : WindfallOptionViewModel
    {
        private readonly IMessenger messenger;

        public AllInOrFoldAdditionalViewModel(IMessenger messenger) : base(WindfallOptionType.AllInOrFold)
        {
            this.messenger = messenger;
            messenger.Register<OptionEnabledMessage>(this, OnOptionEnabledMessage);
            messenger.Register<FlipoutOptionCheckedMessage>(this, OnOptionCheckedMessage);
        }

        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_ALL_IN_OR_FOLD;

        /// <summary>
        /// The option shows as checked exactly when the stored flag is true.
        /// </summary>
        protected override bool CalcCheckOption(PokerWindfallSetting windfallSetting)
        {
            return windfallSetting.AllInOrFold;
        }

        protected override void SaveInternal(PokerWindfallSetting windfallSetting)
        {
            windfallSetting.AllInOrFold = OptionChecked;
        }

        /// <summary>
        /// Clears the flag so that a reset setting has all-in-or-fold off.
        /// </summary>
        protected override void Reset(PokerWindfallSetting windfallSetting)
        {
            windfallSetting.AllInOrFold = false;
        }

        /// <summary>
        /// Lets other view models on the same messenger react to this option's state.
        /// </summary>
        protected override void OnCheckOption(bool optionChecked)
        {
            messenger.Send(new AllInOrFoldOptionCheckedMessage(optionChecked));
        }
    }
}
