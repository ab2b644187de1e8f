/*
 * Code-behind that hands the given view model to BaseWindow and loads the XAML.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo.View
{
    using UIComponents.BaseUIC;
    using UIComponents.WPF;

    public partial class PlayerPersonalWindow : BaseWindow
    {
        public PlayerPersonalWindow(BaseViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
