/*
 * A DevExpress validation rule that raises a warning, not an error, when the min jackpot amount is
 * higher than the current amount shown in another control.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
	public class MinJackpotAmountValidationRule : CompareAgainstControlValidationRule
	{
		public MinJackpotAmountValidationRule(Control currentJackpotAmountTextEdit)
			: base("MinJackpotAmountValidationRule", currentJackpotAmountTextEdit, CompareControlOperator.LessOrEqual)
		{
			ErrorType = ErrorType.Warning;
			ErrorText = $"The min amount is higher than the current amount\n" +
							$"When the jackpot is drawn, the current amount will be increased to the minimum";
		}

		/// <summary>
		/// When the current amount control is hidden, the rule passes, so no warning appears for a
		/// field the user cannot see.
		/// </summary>
		public override bool Validate(Control control, object value)
		{
			return !Control.Visible || base.Validate(control, value);
		}
	}
}
