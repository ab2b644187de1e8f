/*
 * Describes a casino game session row as shown to a player-facing report. The constructors only
 * forward to BLGameSession, so the class's own behaviour is the column order. That order matches
 * the server variant except that it leaves out "JackpotFee".
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

using JetBrains.Annotations;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions
{
	[ClassVersion("1.22")]
	internal class BLGameSessionForPlayer : BLGameSession
	{

#region Constructors

		[UsedImplicitly]
		protected BLGameSessionForPlayer()
		{
		}

		/// <summary>
		/// Builds the object from a transport session and the server it came from; all the work is
		/// done by the base constructor.
		/// </summary>
		protected BLGameSessionForPlayer(TPlayerGameSession session, IServer server)
			: base(session, server)
		{
		}

#endregion

#region BLBase Members

		/// <summary>
		/// Gives the order of the session's property names, beginning with the session ID and dates
		/// and ending with the IP address, device, client and OS columns.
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
