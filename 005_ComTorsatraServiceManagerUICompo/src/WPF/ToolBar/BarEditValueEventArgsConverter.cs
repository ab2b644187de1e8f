/*
 * Event-args converter for DevExpress command binding that passes the sending BarEditItem's
 * EditValue instead of the event args; any other sender makes the cast throw.
 */
using System.Windows;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Bars;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.ToolBar
{
    public class BarEditValueEventArgsConverter : EventArgsConverterBase<RoutedEventArgs>
    {
        #region Overrides of EventArgsConverterBase<RoutedEventArgs>

        protected override object Convert(object sender, RoutedEventArgs args)
        {
            var editItem = (BarEditItem)sender;

            return editItem.EditValue;
        }

        #endregion
    }
}
