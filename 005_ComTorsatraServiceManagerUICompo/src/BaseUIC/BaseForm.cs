/*
 * Base DevExpress WinForms form that opens centred on screen and runs delegates on the UI thread.
 * An exception raised while marshalled there is logged before it is rethrown. Closing goes ahead
 * whatever validation flagged. Once the form is first shown, it resets a WPF bar focus observer.
 */
using System;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Helpers;
using DevExpress.XtraEditors;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC
{
    public class BaseForm : XtraForm
    {
        protected BaseForm()
        {
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Hides Control.Invoke with a MethodInvoker overload. Off the UI thread, the delegate runs
        /// synchronously through base.Invoke, and an exception there is logged and rethrown to the
        /// caller. On the UI thread, it runs directly and its exceptions are not logged here.
        /// </summary>
        protected void Invoke(MethodInvoker methodToInvoke)
        {
            if (InvokeRequired)
            {
                base.Invoke(
                    new MethodInvoker(() =>
                    {
                        try
                        {
                            methodToInvoke();
                        }
                        catch (Exception e)
                        {
                            MessageHelper.LogGUIError(e);
                            throw;
                        }
                    }));
            }
            else
            {
                methodToInvoke();
            }
        }

        /// <summary>
        /// Closing without saving is never stopped by an editor that refuses its text.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Clearing Cancel before the base call drops any cancellation already requested, while
            // FormClosing handlers raised by the base method can still set it again.
            e.Cancel = false;
            base.OnFormClosing(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Reset runs before SaveFocus, so the focus saved each time the form is shown starts
            // from a cleared observer.
            DevExpress.Xpf.Bars.FocusObserver.Reset();
            DevExpress.Xpf.Bars.FocusObserver.SaveFocus(true);
        }
    }
}
