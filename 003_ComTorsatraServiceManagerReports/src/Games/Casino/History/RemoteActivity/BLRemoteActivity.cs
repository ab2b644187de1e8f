/*
 * Holds one remote-system activity entry for a player and converts it into a
 * TRemoteActivityHistory transport object. The constructor stores all five decimal figures as
 * Money in the same wallet, so every amount in one entry shares a currency. ConverToTransport then
 * nests the remote system's ID and name in a TRemoteSystem and converts each remaining field
 * through TLConverter. Every field is readonly, so an instance keeps the values it was built with.
 */
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.RemoteActivity
{
	class BLRemoteActivity : BLBaseLogicTransportable<TRemoteActivityHistory>
	{
		readonly BLBaseGUID remoteSystemId;
		readonly string remoteSystemName;
		readonly BLBaseGUID activity;
		readonly Money amount;
		readonly Money bets;
		readonly Money bonusBets;
		readonly Money wins;
		readonly Money houseRevenue;
		readonly string comment;
		readonly BLPlayer player;
		readonly BLBaseGUID walletId;

		/// <summary>
		/// Each decimal is wrapped with the given walletId and the flag false; for example, bets of
		/// 10 and wins of 4 become two Money values in that one wallet.
		/// </summary>
		public BLRemoteActivity(BLPlayer player, BLBaseGUID remoteSystemId, string remoteSystemName, BLBaseGUID activity, BLBaseGUID walletId, decimal amount, decimal bets, decimal bonusBets, decimal wins, decimal houseRevenue, string comment)
		{
			this.remoteSystemId = remoteSystemId;
			this.remoteSystemName = remoteSystemName;
			this.activity = activity;
			this.amount = new Money(amount, walletId, false);
			this.bets = new Money(bets, walletId, false);
			this.bonusBets = new Money(bonusBets, walletId, false);
			this.wins = new Money(wins, walletId, false);
			this.houseRevenue = new Money(houseRevenue, walletId, false);
			this.comment = comment;
			this.player = player;
			this.walletId = walletId;
		}

		protected override TRemoteActivityHistory ConverToTransport()
		{
			TRemoteActivityHistory transport = new TRemoteActivityHistory();

			// The remote system is sent as a nested object built from the stored ID and name. The
			// name is passed through without TLConverter.PrepareString, unlike comment.
			TRemoteSystem system = new TRemoteSystem
			{
				guid = TLConverter.PrepareGuid(this.remoteSystemId),
				name = this.remoteSystemName
			};

			transport.system = system;
			transport.activity = TLConverter.PrepareGuid(this.activity);
			transport.amount = TLConverter.PrepareMoney(this.amount);
			transport.bets = TLConverter.PrepareMoney(this.bets);
			transport.bonusBets = TLConverter.PrepareMoney(this.bonusBets);
			transport.wins = TLConverter.PrepareMoney(this.wins);
			transport.houseRevenue = TLConverter.PrepareMoney(this.houseRevenue);
			transport.comment = TLConverter.PrepareString(this.comment);
			// Requires a non-null player, because GetPlayer is called on it without a check.
			transport.player = this.player.GetPlayer();
			transport.wallet = TLConverter.PrepareGuid(this.walletId);

			return transport;
		}
	}
}
