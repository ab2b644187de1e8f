/*
 * Attached to a tab control, it selects the first tab whose IsFilled is true each time the
 * control's items change.
 */
using System.Collections.Specialized;
using System.Linq;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs.View
{
    public class SelectFirstFilledTabBehavior : Behavior<DXTabControl>
    {
        protected override void OnAttached()
        {
            // The handler is removed again in OnDetaching.
            AssociatedObject.ItemsChanged += AssociatedObjectOnItemsChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.ItemsChanged -= AssociatedObjectOnItemsChanged;
        }

        private void AssociatedObjectOnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every item must implement IWalletTab or the cast throws. A null ItemsSource, or no
            // filled tab, leaves the selection as it is.
            IWalletTab firstFilledTab = AssociatedObject.ItemsSource
            ?.Cast<IWalletTab>()
            ?.FirstOrDefault(tab => tab.IsFilled);
            if (firstFilledTab != null)
                AssociatedObject.SelectedItem = firstFilledTab;
        }
    }
}
