/*
 * Filters clan table history to the clans whose ids are listed in Ids. It passes them to the
 * server as owner GUIDs, alongside the inherited creator and table criteria.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.TransportLayer;
using System;
using System.Runtime.Serialization;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History;

[Serializable]
[Paging]
[ClassVersion("1.2")]
internal class ClanTablesHistoryReportClanFilter : ClanTablesHistoryReportFilter, IGUIDListFilter
{
	protected ClanTablesHistoryReportClanFilter(IServer server) : base(server)
	{
	}

	protected ClanTablesHistoryReportClanFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
	{
	}

	protected ClanTablesHistoryReportClanFilter()
	{
	}

	public BLGUIDList? Ids { get; set; }

	/// <summary>
	/// Sets the owner GUIDs first, then calls base so the base chain adds its own criteria to the
	/// same TPokerTableFilter. The cast assumes the caller passes that filter type.
	/// </summary>
	protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
	{
		((TPokerTableFilter)baseFilter).ownerGuids = Ids.PrepareGUIDArray();
		return base.InitFilter(baseFilter);
	}
	public override string[] GetOrderProperties() => [
		"DatePeriod", "GameType", "HighStakes", "Creator", "TableName", "Attributes", 
		"Tags", "JackpotName", "Hand", "Nickname", "PlayerLogin", "Status"
	];
}
