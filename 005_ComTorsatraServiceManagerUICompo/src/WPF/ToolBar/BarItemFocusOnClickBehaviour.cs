/*
 * Makes a toolbar item focusable while attached and moves focus to it on each click; detaching
 * sets Focusable to false whatever it was before.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Bars;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.ToolBar
{
    public class BarItemFocusOnClickBehaviour : Behavior<BarItem>
    {
        #region Overrides of Behavior<in BarItem>

        protected override void OnAttached()
        {
            this.AssociatedObject.Focusable = true;
            this.AssociatedObject.ItemClick += OnItemClick;
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.Focusable = false;
            this.AssociatedObject.ItemClick -= OnItemClick;
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// Static because it needs nothing but the sender.
        /// </summary>
        private static void OnItemClick(object sender, ItemClickEventArgs e)
        {
            var item = (BarItem)sender;
            item.Focus();
        }

        #endregion
    }
}
