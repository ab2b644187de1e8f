/*
 * Code-behind for the restart prompt; it passes the RestartApplicationViewModel to BaseWindow,
 * then loads the XAML-defined content.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.AutoUpdater.AutoUpdate.View
{
    public partial class RestartApplicationWindow : BaseWindow
    {
        public RestartApplicationWindow(RestartApplicationViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
