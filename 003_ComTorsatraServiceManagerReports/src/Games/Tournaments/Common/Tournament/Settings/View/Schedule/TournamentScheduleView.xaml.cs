using System.Windows;
using System.Windows.Controls;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Disable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Periods;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule
{
    /// <summary>
    /// The schedule tab of the tournament setting window.
    /// </summary>
    internal partial class TournamentScheduleView : UserControl
    {
        public TournamentScheduleView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An edited value of a kind of schedule runs its value-changed command.
        /// </summary>
        private void OnValueChanged(object sender, RoutedEventArgs e)
        {
            ((sender as FrameworkElement)?.DataContext as ScheduleViewModel)?.ValueChangedCommand.Execute(null);
        }

        private void OnDisableValueChanged(object sender, RoutedEventArgs e)
        {
            if ((sender as FrameworkElement)?.DataContext is DisableScheduleViewModel disable)
            {
                disable.ValueChangedCommand.Execute(null);
            }
        }
    }
}
