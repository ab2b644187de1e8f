/*
 * Builds WalletRangedValues for jackpot payouts. Each value is checked as a percent of the
 * jackpot, and one default range is used.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
	internal static class PayoutsByWalletRangesFactory
	{
		/// <summary>
		/// The default list holds one RangedValue built from 0.01 and 100. Both Create overloads
		/// share it.
		/// </summary>
		private static readonly IEnumerable<RangedValue> defaultValues = new[] 
			{
				new RangedValue(0.01M, 100)
			};

		private static readonly IValueSpecification valueSpecification = new PercentOfJackpotSpecification();

		public static WalletRangedValues Create(SessionContext context)
		{
			return new WalletRangedValues(defaultValues, valueSpecification, context);
		}

		/// <summary>
		/// Starts from the saved ranges and still passes the defaults along with them.
		/// </summary>
		public static WalletRangedValues Create(IEnumerable<RangedValues> rangesList, SessionContext context)
		{
			return new WalletRangedValues(rangesList, defaultValues, valueSpecification, context);
		}
	}
}
