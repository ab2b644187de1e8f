/*
 * Maps each cash drop payout date type to the server-supplied GUID for it. The GuidEnumConverter
 * base uses this map for CreateEnum and CreateId in the transport converter.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDrop
{
	internal class CashDropPayoutDateTypeEnumConverter : GuidEnumConverter<CashDropPayoutDateType>
	{
		/// <summary>
		/// The four entries map each enum member to the matching property of the payoutDateTypes
		/// object passed in.
		/// </summary>
		public CashDropPayoutDateTypeEnumConverter(BLCashDropPayoutDateType payoutDateTypes) : base(new Dictionary<CashDropPayoutDateType, BLBaseGUID>
		{
			{CashDropPayoutDateType.Immediate, payoutDateTypes.Immediate},
			{CashDropPayoutDateType.NextDay, payoutDateTypes.NextDay},
			{CashDropPayoutDateType.NearestWeekday, payoutDateTypes.NearestWeekday},
			{CashDropPayoutDateType.Manual, payoutDateTypes.Manual}
		})
		{
		}
	}
}
