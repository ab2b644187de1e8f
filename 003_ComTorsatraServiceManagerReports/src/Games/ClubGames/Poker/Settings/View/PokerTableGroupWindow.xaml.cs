using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View
{
    /// <summary>
    /// The window of the table group editor.
    /// </summary>
    internal partial class PokerTableGroupWindow : BaseWindow
    {
        public PokerTableGroupWindow(PokerTableGroupViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
