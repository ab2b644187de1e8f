using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BaseUI;
using DevExpress.XtraEditors;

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

        /// <summary>
        /// Makes every editor inside the control read-only (or editable again); check boxes and
        /// sliders are disabled instead, as they have no read-only state.
        /// </summary>
        public static void SetReadonly(bool readOnly, Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is TextBoxBase textBox)
                {
                    textBox.ReadOnly = readOnly;
                }
                else if (child is UpDownBase upDown)
                {
                    upDown.ReadOnly = readOnly;
                }
                else if (child is DataGridView grid)
                {
                    grid.ReadOnly = readOnly;
                }
                else if (child is CheckBox || child is TrackBar)
                {
                    child.Enabled = !readOnly;
                }
                SetReadonly(readOnly, child);
            }
        }

        /// <summary>
        /// Lets the editor keep only text the mask accepts: other text is refused when the editor
        /// is left. A numeric mask takes any number.
        /// </summary>
        public static void SetTextEditMask(TextEdit textEdit, ValidityData mask)
        {
            if (mask == null)
            {
                return;
            }

            textEdit.Validating += (sender, args) =>
            {
                var text = textEdit.Text ?? string.Empty;
                args.Cancel = mask.RegEx
                    ? !Regex.IsMatch(text, ValidityData.AddBeginAndEndSymbols(mask.RegExpMask))
                    : !decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out _);
            };
        }
    }
}
