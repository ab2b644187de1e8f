using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.AllInOrFold
{
    /// <summary>
    /// The option that players may only go all-in or fold; it excludes the Flipout option.
    /// </summary>
    internal class AllInOrFoldViewModel : BaseExclusivePokerTableGroupOptionViewModel
    {
        public AllInOrFoldViewModel(IMessenger messenger)
            : base(messenger, PokerTableGroupOptionType.AllInOrFold, PokerTableGroupOptionType.Flipout)
        {
        }
    }
}
