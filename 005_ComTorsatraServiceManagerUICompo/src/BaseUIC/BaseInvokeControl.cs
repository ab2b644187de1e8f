/*
 * User control base with the same UI-thread marshalling as BaseForm. It logs and rethrows an
 * exception only when the delegate had to be marshalled through base.Invoke.
 */
using System;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Helpers;
using DevExpress.XtraEditors;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC
{
    public class BaseInvokeControl : XtraUserControl
    {
        /// <summary>
        /// Off the UI thread the call blocks until the delegate finishes. On the UI thread the
        /// delegate runs inline and an exception propagates unlogged.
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
    }
}
