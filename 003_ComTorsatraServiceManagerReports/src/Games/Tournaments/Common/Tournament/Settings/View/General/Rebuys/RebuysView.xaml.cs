/*
 * Code-behind for the rebuys settings view; it only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Rebuys
{
    /// <summary>
    /// Interaction logic for RebuysView.xaml
    /// </summary>
    public partial class RebuysView : UserControl
    {
        public RebuysView()
        {
            InitializeComponent();
        }
    }
}
