/*
 * Filters clan table history across a server. Besides the inherited creator criterion, the user
 * can narrow by clan name, clan id and currency.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.TransportLayer;
using System;
using System.Runtime.Serialization;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History;

[Serializable]
[Paging]
[ClassVersion("1.2")]
internal class ClanTablesHistoryReportServerFilter : ClanTablesHistoryReportFilter
{
	public ClanTablesHistoryReportServerFilter(IServer server) : base(server)
	{
	}

	public ClanTablesHistoryReportServerFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
	{
	}

	public ClanTablesHistoryReportServerFilter()
	{
	}

	[FilterCategory]
	[DisplayText("Clan")]
	[EditMaskString(EditMaskKeys.BASE_NAME)]
	public string? Clan { get; set; }

	/// <summary>
	/// This property is not serialized, so a restored filter keeps the Clan name text but loses any
	/// id set here.
	/// </summary>
	[field: NonSerialized]
	public BLBaseGUID? ClanId { get; set; }

	[FilterCategory]
	[DisplayText("Currency")]
	[FeatureNot(FeatureKeys.CGCLUBS_SPECIFIC)]
	public WalletGroupedMultiSelector Currency
	{
		get => this.Wallets;
		set => this.Wallets = value;
	}

	/// <summary>
	/// Sends both the clan name and the clan id as owner criteria, then lets base add the creator
	/// and table criteria.
	/// </summary>
	protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
	{
		var tFilter = (TPokerTableFilter)baseFilter;
		tFilter.owner = this.Clan.PrepareString();
		tFilter.ownerGuids= this.ClanId.PrepareGUIDArray();

		return base.InitFilter(baseFilter);
	}
	public override string[] GetOrderProperties() => [
		"DatePeriod", "Currency", "GameType", "HighStakes", "Creator", "Clan", "TableName", "Attributes",
		"Tags", "JackpotName", "Hand", "Nickname", "PlayerLogin", "Status"
	];
}
