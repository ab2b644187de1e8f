/*
 * Describes a casino game session row for a server-facing report. It differs from
 * BLGameSessionForPlayer only in its ordered property list, which adds "JackpotFee" between
 * "GainLossPercent" and "Comppoints". Construction is passed straight to BLGameSession.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

using JetBrains.Annotations;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions
{
	[ClassVersion("1.21")]
	class BLGameSessionForServer : BLGameSession
	{

#region Constructors

		[UsedImplicitly]
		protected BLGameSessionForServer()
		{
		}

		/// <summary>
		/// Hands the transport session and its server to BLGameSession unchanged.
		/// </summary>
		protected BLGameSessionForServer(TPlayerGameSession session, IServer server)
			: base(session, server)
		{
		}

#endregion

#region BLBase Members

		/// <summary>
		/// A property added to BLGameSession has to be listed here by name, in the place it should
		/// take, or it will be absent from this ordering.
		/// </summary>
		public override string[] GetOrderProperties()
		{
			return new[]
				{
					"GameSessionId",
					"StartDate",
					"EndDate",
					"Face",
					"AvailabilityTypeName",
					"Game",
					"CurrencyCode",
					"GameTable",
					"RoomName",
					"RoundsCount",
					"PlayerShortId",
					"PlayerLogin",
					"PlayerNickname",
					"InitialBalance",
					"BuyIn",
					"Bets",
					"Payouts",
					"Payout",
					"ClosingBalance",
					"GainLossAmount",
					"GainLossPercent",
					"JackpotFee",
					"Comppoints",
					"Comment",
					"IpAddresses",
					"LoginDeviceIds",
					"Clients",
					"OperatingSystems"
				};
		}

#endregion
	}
}
