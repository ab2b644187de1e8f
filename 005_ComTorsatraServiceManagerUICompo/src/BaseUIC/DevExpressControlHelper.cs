using System.Drawing;
using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC
{
    /// <summary>
    /// Styles of WinForms editors and labels.
    /// </summary>
    public static class DevExpressControlHelper
    {
        /// <summary>
        /// A changed value is shown in bold, an unchanged one in the regular style.
        /// </summary>
        public static void SetChangedValueStyle(Control control, bool changed)
        {
            var style = changed ? control.Font.Style | FontStyle.Bold : control.Font.Style & ~FontStyle.Bold;
            if (control.Font.Style != style)
            {
                control.Font = new Font(control.Font, style);
            }
        }
    }
}
