using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Flipout
{
    /// <summary>
    /// The option that the table plays flipout hands; it excludes the AllInOrFold option.
    /// </summary>
    internal class FlipoutViewModel : BaseExclusivePokerTableGroupOptionViewModel
    {
        public FlipoutViewModel(IMessenger messenger)
            : base(messenger, PokerTableGroupOptionType.Flipout, PokerTableGroupOptionType.AllInOrFold)
        {
        }
    }
}
