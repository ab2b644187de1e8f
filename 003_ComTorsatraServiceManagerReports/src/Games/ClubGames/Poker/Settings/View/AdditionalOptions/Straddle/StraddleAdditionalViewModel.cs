using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Straddle
{
    /// <summary>
    /// The option that a straddle (a voluntary blind raise) is allowed; it excludes the Restraddle option.
    /// </summary>
    internal class StraddleAdditionalViewModel : BaseExclusivePokerTableGroupOptionViewModel
    {
        public StraddleAdditionalViewModel(IMessenger messenger)
            : base(messenger, PokerTableGroupOptionType.Straddle, PokerTableGroupOptionType.Restraddle)
        {
        }
    }
}
