/*
 * Supplies the same game session filter for player-scoped use, changing only which properties are
 * ordered. Every constructor passes straight to CasinoGameSessionReportFilter, so the server
 * constructor's default start range and the full FillFilter mapping are inherited unchanged.
 */
using System;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;

using JetBrains.Annotations;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions
{
	[Serializable]
	[Paging]
	[ClassVersion("1.1")]
	class PlayerCasinoGameSessionReportFilter : CasinoGameSessionReportFilter
	{
		[UsedImplicitly]
		protected PlayerCasinoGameSessionReportFilter()
		{
		}

		protected PlayerCasinoGameSessionReportFilter(IServer server)
			: base(server)
		{
		}

		protected PlayerCasinoGameSessionReportFilter(global::System.Runtime.Serialization.SerializationInfo si, global::System.Runtime.Serialization.StreamingContext ctx)
			: base(si, ctx)
		{
		}

		/// <summary>
		/// Compared with the parent, this list drops Face, ShortId, PlayerLogin and Nickname and
		/// adds CoinValues and Comment. The dropped fields are still copied into the transport
		/// filter.
		/// </summary>
		public override string[] GetOrderProperties()
		{
			return new[]
			{
				"StartDatePeriod",
				"FinishDatePeriod",
				"Wallets",
				"AvailabilityType",
				"GameType",
				"CoinValues",
				"RoomName",
				"MachineName",
				"GameSessionId",
				"IpAddress",
				"Comment",
				"LoginDeviceIds",
				"Clients",
				"OperatingSystems"
			};
		}
	}
}
