using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Restraddle
{
    /// <summary>
    /// The option that a straddle and a re-straddle on it are allowed; it excludes the Straddle option.
    /// </summary>
    internal class RestraddleAdditionalViewModel : BaseExclusivePokerTableGroupOptionViewModel
    {
        public RestraddleAdditionalViewModel(IMessenger messenger)
            : base(messenger, PokerTableGroupOptionType.Restraddle, PokerTableGroupOptionType.Straddle)
        {
        }
    }
}
