/*
 * Carries a replacement list of combination reward rows over the messenger;
 * HighCombinationViewModel stores the rows under its selected game type when the message arrives.
 */
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters.View
{
	internal class CombinationsAndRewardsChangedMessage
	{
		public CombinationsAndRewardsChangedMessage(IReadOnlyList<CombinationsAndRewardsTableRow> combinationsAndRewardsTableRows)
		{
			CombinationsAndRewardsTableRows = combinationsAndRewardsTableRows;
		}

		public IReadOnlyList<CombinationsAndRewardsTableRow> CombinationsAndRewardsTableRows { get; }
	}
}
