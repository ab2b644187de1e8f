/*
 * Clears a combo box's EditValue each time its popup closes, whether or not a value was picked, so
 * the editor shows no value after each use.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.ToolBar
{
    public class ResetEditValueOnClosePopupBehavior : Behavior<ComboBoxEdit>
    {
        #region Overrides of Behavior<ComboBoxEdit>

        protected override void OnAttached()
        {
            this.AssociatedObject.PopupClosed += this.AssociatedObjectOnPopupClosed;
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.PopupClosed -= this.AssociatedObjectOnPopupClosed;
        }

        private void AssociatedObjectOnPopupClosed(object sender, ClosePopupEventArgs e)
        {
            this.AssociatedObject.EditValue = null;
        }

        #endregion
    }
}
