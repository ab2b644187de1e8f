/*
 * Code-behind of the pseudonym import window; it passes the view model to BaseWindow and loads the
 * XAML layout.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Pseudonyms
{
    public partial class LoadPseudonymsWindow : BaseWindow
    {
        public LoadPseudonymsWindow(PseudonymsViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
