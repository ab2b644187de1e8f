/*
 * Window for the contest setting editor; the constructor passes the given view model to the
 * BaseWindow constructor before InitializeComponent builds the layout from XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View
{
    /// <summary>
    /// Interaction logic for ContestSettingsWindow.xaml
    /// </summary>
    internal partial class ContestSettingsWindow : BaseWindow
    {
        public ContestSettingsWindow(ContestSettingsViewModel viewModel) 
            : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
