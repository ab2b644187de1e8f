/*
 * A double click anywhere in the report layout view runs the view model's default action.
 */
using System.Windows.Input;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Layout
{
    public partial class ReportLayoutView
    {
        public ReportLayoutView()
        {
            InitializeComponent();
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount != 2)
            {
                return;
            }

            ((ReportLayoutViewModel) DataContext).CallDefaultActionCommand.Execute(null);
            // The event is marked handled so the double click is not also processed by the
            // controls under the pointer.
            e.Handled = true;
        }
    }
}
