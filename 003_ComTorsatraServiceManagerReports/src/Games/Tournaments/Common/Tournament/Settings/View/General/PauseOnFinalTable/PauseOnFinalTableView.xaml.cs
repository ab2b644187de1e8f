/*
 * Code-behind for the pause-on-final-table option view; its constructor only loads the XAML layout
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.PauseOnFinalTable
{
    /// <summary>
    /// Interaction logic for PauseOnFinalTableView.xaml.
    /// </summary>
    public partial class PauseOnFinalTableView : UserControl
    {
        public PauseOnFinalTableView()
        {
            InitializeComponent();
        }
    }
}
