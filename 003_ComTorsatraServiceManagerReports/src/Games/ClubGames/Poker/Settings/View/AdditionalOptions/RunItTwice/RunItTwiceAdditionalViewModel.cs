using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common.Messages;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.RunItTwice
{
    /// <summary>
    /// The option that lets all-in players run the board twice and, as its sub-choice, three times.
    /// A bad beat jackpot table excludes it.
    /// </summary>
    internal class RunItTwiceAdditionalViewModel : BaseExclusivePokerTableGroupOptionViewModel
    {
        private bool runItTwice;
        private bool runItThreeTimes;

        public RunItTwiceAdditionalViewModel(IMessenger messenger)
            : base(messenger, PokerTableGroupOptionType.RunItTwice, PokerTableGroupOptionType.BBJ)
        {
            // A checked option runs the board twice unless told otherwise.
            RunItTwice = true;
            messenger.Register<BadBeatJackpotOptionCheckedMessage>(this, OnOptionCheckedMessage);
        }

        public bool RunItTwice
        {
            get => runItTwice;
            set => SetPropertyValue(ref runItTwice, value);
        }

        public bool RunItThreeTimes
        {
            get => runItThreeTimes;
            set => SetPropertyValue(ref runItThreeTimes, value);
        }
    }
}
