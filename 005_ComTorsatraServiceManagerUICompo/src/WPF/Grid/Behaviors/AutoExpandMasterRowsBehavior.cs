/*
 * Behavior that runs each time the grid gets a new items source. It expands every visible master
 * row, then collapses any whose detail has no visible rows, so only masters with detail content
 * stay open. It subscribes in OnAttached and unsubscribes in OnDetaching.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System.Windows;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Grid.Behaviors
{
    public class AutoExpandMasterRowsBehavior : Behavior<GridControl>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.ItemsSourceChanged += OnGridControlItemsSourceChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.ItemsSourceChanged -= OnGridControlItemsSourceChanged;
            base.OnDetaching();
        }

        private void OnGridControlItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            for (int i = 0; i < AssociatedObject.VisibleRowCount; i++)
            {
                int rowHandle = AssociatedObject.GetRowHandleByVisibleIndex(i);
                // The row is expanded before GetDetail is queried, so an empty detail can be found
                // from its own row count and the row collapsed again.
                AssociatedObject.ExpandMasterRow(rowHandle);
                var detail = AssociatedObject.GetDetail(rowHandle);
                if (detail != null && detail.VisibleRowCount == 0)
                    AssociatedObject.CollapseMasterRow(rowHandle);
            }
        }
    }
}
