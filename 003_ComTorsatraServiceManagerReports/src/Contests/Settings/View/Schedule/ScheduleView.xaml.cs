/*
 * Code-behind for the schedule editor control. Its handler stops DevExpress editors from being
 * cleared.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Editors;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule
{
    internal partial class ScheduleView : UserControl
    {
        public ScheduleView()
        {
            InitializeComponent();
        }

        void BaseEdit_OnEditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            // A null new value cancels the change, so the editor keeps its previous value. Marking
            // the event handled stops further processing.
            e.IsCancel = e.NewValue == null;
            e.Handled  = true;
        }
    }
}
