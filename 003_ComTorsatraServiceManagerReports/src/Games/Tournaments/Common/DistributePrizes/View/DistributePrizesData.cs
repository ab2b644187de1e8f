/*
 * Holds lookup tables and formatting settings shared by the distribute-prizes window and the
 * payout preview it opens.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.View
{
	#region Public declarations

	internal class DistributePrizesData
	{
		#region Public properties

		/// <summary>
		/// SetState indexes this directly by tournament type, so a type missing here throws while
		/// loading.
		/// </summary>
		public IReadOnlyDictionary<BLBaseGUID, string> TournamentTypeNames
		{ get; set; }

		public BLTourneyTypes TournamentTypes
		{ get; set; }

		public IFormatProvider FormatProvider
		{ get; set; }

		/// <summary>
		/// SetState indexes this for every allowed rule, so each allowed rule must have an entry.
		/// </summary>
		public IReadOnlyDictionary<PrizesDistributionRule, string> RuleNames
		{ get; set; }

		public IMoneyFormat MoneyFormat
		{ get; set; }

		public BLBanTypes BanTypes
		{ get; set; }

		public BLBanStatuses BanStatuses
		{ get; set; }

		public WebDocPageUrl WebDocPageUrl
		{ get; set; }

		#endregion // Public properties
	}

	#endregion // Public declarations
}
