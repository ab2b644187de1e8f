/*
 * Holds cash drop contest settings: the jackpot fee and wallet, the rake, hand-count and
 * access-rule filters with their thresholds, the payout schedule, and a private list of
 * table-stake multipliers. Callers read the multipliers through a read-only view and replace them
 * only through SetPointsMultipliers.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDrop
{
	internal class CashDropContestSettingParameters : ContestSettingParameters
	{
		private readonly List<RangedValues> pointsMultipliers;

		public CashDropContestSettingParameters()
		{
			pointsMultipliers = new List<RangedValues>();
		}

		public bool DifferPayoutByTableStake { get; set; }

		public bool FilterByGeneratedRake { get; set; }

		public bool FilterByNumberOfHands { get; set; }

		public bool FilterByPlayerAccessRule { get; set; }

		public bool FilterByTableAccessRule { get; set; }

		public decimal GeneratedRake { get; set; }

		public decimal JackpotFee { get; set; }

		public decimal JackpotMaxFee { get; set; }

		public decimal JackpotPartOfPot { get; set; }

		public BLBaseGUID JackpotWalletType { get; set; }

		public int NumberOfHands { get; set; }

		public CashDropPayoutDateType PayoutDateType { get; set; }

		public TimeSpan PayoutDayTime { get; set; }

		public int PayoutWeekDay { get; set; }

		public BLBaseGUID TableAccessRule { get; set; }

		/// <summary>
		/// AsReadOnly wraps the same list rather than copying it, so the view reflects any later
		/// SetPointsMultipliers call.
		/// </summary>
		public IReadOnlyList<RangedValues> PointsMultipliers => pointsMultipliers.AsReadOnly();

		/// <summary>
		/// Clear runs before AddRange. A null argument therefore leaves the list empty before
		/// AddRange throws, and passing this object's own PointsMultipliers view also ends with an
		/// empty list.
		/// </summary>
		public void SetPointsMultipliers(IReadOnlyList<RangedValues> pointsMultipliers)
		{
			this.pointsMultipliers.Clear();
			this.pointsMultipliers.AddRange(pointsMultipliers);
		}
	}
}
