/*
 * Table view whose paste logs a PasteOperationException caused by a COM error instead of letting
 * it propagate. Every other exception still propagates.
 */
using Com.Torsatra.ServiceManager.Helpers;
using DevExpress.Xpf.Grid;
using System.Runtime.InteropServices;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Grid
{
    public class CustomTableView : TableView
    {
        public override void OnPaste()
        {
            try
            {
                base.OnPaste();
            }
            catch (PasteOperationException ex) when (ex.InnerException is COMException)
            {
                MessageHelper.LogGUIError(ex);
            }
        }
    }
}
