/*
 * Converts high-hand accumulate contest settings in both directions between the THclParameters
 * transport object and the HighHandAccumulateLbpContestSettingParameters model. Create builds the
 * model from the transport's game type, reward rows, active-player flag and minimum rake, then
 * copies the pocket-card and showdown flags and, when present, the table-stake multipliers.
 * CreateTransport writes the same fields back. Each reward row passes through a private per-row
 * overload, so a combination id always travels with its fold, loss and win points.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters.Transport
{
	internal static class HighHandAccumulateLbpParametersTransportConverter
	{
		/// <summary>
		/// Select(Create) binds to the private one-argument row overload below, because this
		/// extension Create takes two arguments and cannot match the selector.
		/// </summary>
		public static HighHandAccumulateLbpContestSettingParameters Create(this THclParameters transport, IServer server)
		{
			var result = new HighHandAccumulateLbpContestSettingParameters(
				gameType: transport.gameType.GetBaseGUID(),
				combinationsAndRewards: transport.combinationsAndRewards.Select(Create).ToList(),
				minThreeActivePlayers: transport.minThreeActivePlayers,
				minRake: TLConverter.GetDecimal(transport.minRake)
			)
			{
				CombinationMustIncludeBothPocketCards = transport.combinationMustIncludeBothPocketCards,
				PlayerMustWentToShowdown = transport.playerMustWentToShowdown
			};

			// A null multiplier array leaves the model's multipliers as its constructor set them.
			// A non-null array, even an empty one, replaces them.
			if (transport.tablesStakeMultipliers != null)
			{
				result.SetPointsMultipliers(transport.tablesStakeMultipliers.Create());
			}

			return result;
		}

		private static CombinationsAndRewardsTableRow Create(TCombinationsAndRewardsTableRow combinationsAndRewardsTableRow)
		{
			return new CombinationsAndRewardsTableRow(combinationsAndRewardsTableRow.combination.GetBaseGUID())
			{
				PointsForFold = combinationsAndRewardsTableRow.pointsForFold,
				PointsForLoss = combinationsAndRewardsTableRow.pointsForLoss,
				PointsForWin = combinationsAndRewardsTableRow.pointsForWin
			};
		}

		private static TCombinationsAndRewardsTableRow CreateTransport(CombinationsAndRewardsTableRow combinationsAndRewardsTableRow)
			=> new TCombinationsAndRewardsTableRow
			{
				combination = combinationsAndRewardsTableRow.CombinationId.PrepareGuid(),
				pointsForFold = combinationsAndRewardsTableRow.PointsForFold,
				pointsForLoss = combinationsAndRewardsTableRow.PointsForLoss,
				pointsForWin = combinationsAndRewardsTableRow.PointsForWin
			};

		/// <summary>
		/// Unlike the read side, tablesStakeMultipliers is always assigned from PointsMultipliers
		/// with no null check. MinRake is wrapped in a nullable decimal so it can go through
		/// PrepareDecimal.
		/// </summary>
		public static THclParameters CreateTransport(this HighHandAccumulateLbpContestSettingParameters contestSettingParameters)
		{
			return new THclParameters
			{
				combinationsAndRewards = contestSettingParameters.CombinationsAndRewards.Select(CreateTransport).ToArray(),
				gameType = contestSettingParameters.GameType.PrepareGuid(),
				minThreeActivePlayers = contestSettingParameters.MinThreeActivePlayers,
				minRake = new decimal?(contestSettingParameters.MinRake).PrepareDecimal(),
				combinationMustIncludeBothPocketCards = contestSettingParameters.CombinationMustIncludeBothPocketCards,
				playerMustWentToShowdown = contestSettingParameters.PlayerMustWentToShowdown,
				tablesStakeMultipliers = contestSettingParameters.PointsMultipliers.CreateTransport()
			};
		}
	}
}
