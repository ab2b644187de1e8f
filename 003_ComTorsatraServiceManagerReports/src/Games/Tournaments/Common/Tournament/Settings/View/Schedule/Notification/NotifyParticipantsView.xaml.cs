/*
 * Code-behind for the participant notification view; the constructor only loads its XAML through
 * InitializeComponent and adds no other logic.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Notification
{
    /// <summary>
    /// Interaction logic for NotifyParticipantsView.xaml
    /// </summary>
    public partial class NotifyParticipantsView : UserControl
    {
        public NotifyParticipantsView()
        {
            InitializeComponent();
        }
    }
}
