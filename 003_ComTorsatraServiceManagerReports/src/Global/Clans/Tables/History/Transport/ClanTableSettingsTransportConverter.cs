/*
 * Turns a TClanTableSettings transport object into the ClanTableSettings model. Ids, money values,
 * dates and the creator initiator go through the transport extension helpers, and the other fields
 * are copied as they are.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History.Transport;

internal class ClanTableSettingsTransportConverter
{
	/// <summary>
	/// The conversion runs once, here. Settings has no setter, so it keeps that snapshot, and a
	/// changed transport needs a new converter.
	/// </summary>
	public ClanTableSettingsTransportConverter(TClanTableSettings transport, IServer server)
	{
		this.Settings = Create(transport, server);
	}

	public ClanTableSettings Settings { get; }

	private static ClanTableSettings Create(TClanTableSettings transport, IServer server)
	{
		// Each property maps from the transport field of the same name in camel case, so a field
		// added to both types must also be added here.
		return new()
		{
			AccessRuleId = transport.accessRuleId.GetBaseGUID(),
			AccessRuleName = transport.accessRuleName,
			ActionTimeout = transport.actionTimeout,
			AdditionalTimeBank = transport.additionalTimeBank,
			Ante = transport.ante.GetMoney(),
			BlindPosition = transport.blindPosition.GetBaseGUID(),
			ChatAccessibility = transport.chatAccessibility.GetBaseGUID(),
			ClanName = transport.clanName,
			CreationDate = transport.creationDate.GetDateTime(),
			Creator = transport.creator.GetInitiator(),
			DisconnectionProtection = transport.disconnectionProtection,
			ExpirationDate = transport.expirationDate.GetDateTime(),
			GameName = transport.gameName,
			HighStake = transport.highStake.GetMoney(),
			InitialTimeBank = transport.initialTimeBank,
			LowStake = transport.lowStake.GetMoney(),
			MaxBuyIn = transport.maxBuyIn,
			MinBuyIn = transport.minBuyIn,
			Name = transport.name,
			Opened = transport.opened,
			Password = transport.password,
			RakeStructureId = transport.rakeStructureId.GetBaseGUID(),
			RakeStructureName = transport.rakeStructureName,
			Seats = transport.seats
		};
	}
}
