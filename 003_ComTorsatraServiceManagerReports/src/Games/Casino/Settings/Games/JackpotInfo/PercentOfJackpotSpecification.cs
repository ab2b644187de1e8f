/*
 * Accepts a payout percent above 0 and up to 100 inclusive, so 0 fails and 100 passes.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
	public class PercentOfJackpotSpecification : IValueSpecification
	{
		public bool IsValid(decimal value)
		{
			return value > 0 && value <= 100;
		}

		public string ErrorText
		{
			get { return "The value must be greater than 0 and less than or equal to 100"; }
		}
	}
}
