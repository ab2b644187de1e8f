/*
 * Passes when the number in the validated control is at least the number in the comparison
 * control; for example, 5 against 3 passes.
 */
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Utils;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Casino
{
    internal class DoubleRangeValidationRule : CompareAgainstControlValidationRule
    {
        public override bool Validate(Control control, object value)
        {
            // The lower-case control is the editor being validated, and Control is the comparison
            // control. The value argument is not used; the text is parsed instead.
            var from = NumericUtils.ParseDouble(control.Text);
            var to = NumericUtils.ParseDouble(Control.Text);
            return from >= to;
        }
    }
}
