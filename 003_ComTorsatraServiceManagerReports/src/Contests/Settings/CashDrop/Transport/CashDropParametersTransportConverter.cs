/*
 * Converts cash drop settings in both directions between TCashDropParameters and
 * CashDropContestSettingParameters. Decimals go through GetDecimal on read and PrepareMoney on
 * write, and ids go through GetBaseGUID and PrepareGuid. The payout date type crosses as a server
 * GUID via CashDropPayoutDateTypeEnumConverter. The payout time of day crosses as an integer count
 * of milliseconds.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDrop.Transport
{
	internal static class CashDropParametersTransportConverter
	{
		/// <summary>
		/// The server argument is used only to fetch that session's constants for the payout date
		/// type lookup. A transport payoutDayTime of 34,200,000 becomes a TimeSpan of 9 hours 30
		/// minutes.
		/// </summary>
		public static CashDropContestSettingParameters Create(this TCashDropParameters transport, IServer server)
		{
			var constants = SessionDataCache.Instance[server].Constants;
			var result = new CashDropContestSettingParameters
			{
				JackpotFee = transport.jackpotFee.GetDecimal(),
				JackpotMaxFee = transport.jackpotMaxFee.GetDecimal(),
				JackpotPartOfPot = transport.jackpotPartOfPot.GetDecimal(),
				JackpotWalletType = transport.jackpotWalletType.GetBaseGUID(),
				DifferPayoutByTableStake = transport.differPayoutByTableStake,
				FilterByGeneratedRake = transport.filterByGeneratedRake,
				FilterByNumberOfHands = transport.filterByNumberOfHands,
				FilterByPlayerAccessRule = transport.filterByPlayerAccessRule,
				FilterByTableAccessRule = transport.filterByTableAccessRule,
				GeneratedRake = transport.generatedRake.GetDecimal(),
				NumberOfHands = transport.numberOfHands,
				PayoutDateType = new CashDropPayoutDateTypeEnumConverter(constants.CashDropPayoutDateType)
					.CreateEnum(transport.payoutDateType.GetBaseGUID()),
				PayoutDayTime = TimeSpan.FromMilliseconds(transport.payoutDayTime),
				PayoutWeekDay = transport.payoutWeekDay,
				TableAccessRule = transport.tableAccessRule.GetBaseGUID()
			};
			// A null multiplier array leaves the empty list that the constructor created.
			if (transport.tablesStakeMultipliers != null)
			{
				result.SetPointsMultipliers(transport.tablesStakeMultipliers.Create());
			}

			return result;
		}

		/// <summary>
		/// The caller supplies the constants instead of the session cache. Convert.ToInt32 rounds
		/// TotalMilliseconds to the nearest integer and throws OverflowException above int.MaxValue
		/// milliseconds, about 24.8 days. A 1.5-hour payout time is sent as 5,400,000.
		/// </summary>
		public static TCashDropParameters CreateTransport(
			this CashDropContestSettingParameters contestSettingParameters,
			BLConstants constants)
		{
			return new TCashDropParameters
			{
				differPayoutByTableStake = contestSettingParameters.DifferPayoutByTableStake,
				filterByGeneratedRake = contestSettingParameters.FilterByGeneratedRake,
				filterByNumberOfHands = contestSettingParameters.FilterByNumberOfHands,
				filterByPlayerAccessRule = contestSettingParameters.FilterByPlayerAccessRule,
				filterByTableAccessRule = contestSettingParameters.FilterByTableAccessRule,
				generatedRake = new decimal?(contestSettingParameters.GeneratedRake).PrepareMoney(),
				jackpotFee = new decimal?(contestSettingParameters.JackpotFee).PrepareMoney(),
				jackpotMaxFee = new decimal?(contestSettingParameters.JackpotMaxFee).PrepareMoney(),
				jackpotPartOfPot = new decimal?(contestSettingParameters.JackpotPartOfPot).PrepareMoney(),
				jackpotWalletType = contestSettingParameters.JackpotWalletType.PrepareGuid(),
				numberOfHands = contestSettingParameters.NumberOfHands,
				payoutDateType = new CashDropPayoutDateTypeEnumConverter(constants.CashDropPayoutDateType).CreateId(contestSettingParameters.PayoutDateType).PrepareGuid(),
				payoutDayTime = Convert.ToInt32(contestSettingParameters.PayoutDayTime.TotalMilliseconds),
				payoutWeekDay = contestSettingParameters.PayoutWeekDay,
				tableAccessRule = contestSettingParameters.TableAccessRule.PrepareGuid(),
				tablesStakeMultipliers = contestSettingParameters.PointsMultipliers.CreateTransport()
			};
		}
	}
}
