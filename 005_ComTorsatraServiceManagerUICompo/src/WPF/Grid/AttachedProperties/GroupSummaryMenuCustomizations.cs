/*
 * Attached property for a TableView that takes a BarManagerActionContainer from markup and appends
 * each of its actions to the view's group footer menu customizations.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using System.Windows;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Grid.AttachedProperties
{
    public static class GroupSummaryMenuCustomizations
    {
        public static readonly DependencyProperty ActionsProperty = DependencyProperty.RegisterAttached(
            "Actions", typeof(object), typeof(GroupSummaryMenuCustomizations), 
            new UIPropertyMetadata(null, OnActionsChanged));
        /// <summary>
        /// The handler only adds items. Setting the property again appends the new container's
        /// actions after the ones already in the list.
        /// </summary>
        private static void OnActionsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TableView view = (TableView)sender;
            foreach (IBarManagerControllerAction item in ((BarManagerActionContainer)e.NewValue).Actions)
            {
                view.GroupFooterMenuCustomizations.Add(item);
            }
        }
        public static object GetActions(DependencyObject obj)
        {
            return obj.GetValue(ActionsProperty);
        }
        public static void SetActions(DependencyObject obj, object value)
        {
            obj.SetValue(ActionsProperty, value);
        }
    }
}
