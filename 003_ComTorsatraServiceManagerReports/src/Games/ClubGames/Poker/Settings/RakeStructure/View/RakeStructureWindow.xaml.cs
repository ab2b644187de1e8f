/*
 * Window code-behind that hands the given rake structure view model to the base window and builds
 * its XAML content.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure.View
{
    internal partial class RakeStructureWindow : BaseWindow
    {
        public RakeStructureWindow(RakeStructureViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
