/*
 * Code-behind for the periodical start date view; the constructor only loads its XAML via
 * InitializeComponent and holds no further logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Periods
{
    /// <summary>
    /// Interaction logic for PeriodicalStartDateTimeView.xaml
    /// </summary>
    public partial class PeriodicalStartDateTimeView : UserControl
    {
        public PeriodicalStartDateTimeView()
        {
            InitializeComponent();
        }
    }
}
