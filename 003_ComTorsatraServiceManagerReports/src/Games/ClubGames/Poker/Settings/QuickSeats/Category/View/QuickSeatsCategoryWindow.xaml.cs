using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.View
{
    /// <summary>
    /// The quick seat category editor's window: the blocks on the left, the selected block's
    /// fields on the right.
    /// </summary>
    internal partial class QuickSeatsCategoryWindow : BaseWindow
    {
        public QuickSeatsCategoryWindow(QuickSeatsCategoryViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
