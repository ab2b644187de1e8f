/*
 * Code-behind for a WPF user control whose constructor only loads the component's XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings.View
{
    /// <summary>
    /// Interaction logic for ReservationView.xaml
    /// </summary>
    internal partial class ReservationView : UserControl
    {
        public ReservationView()
        {
            InitializeComponent();
        }
    }
}
