/*
 * Shared base for the clan table history filters that adds a creator criterion to the inherited
 * poker table filter. Subclasses set their own owner criteria and then call this InitFilter.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.TablesHistory;
using Com.Torsatra.ServiceManager.TransportLayer;
using System.Runtime.Serialization;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History;

internal abstract class ClanTablesHistoryReportFilter : PokerTableHistoryForServerReportFilter
{
	protected ClanTablesHistoryReportFilter(IServer server) : base(server)
	{
	}

	protected ClanTablesHistoryReportFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
	{
	}

	protected ClanTablesHistoryReportFilter()
	{
	}

	[FilterCategory]
	[DisplayText("Creator")]
	[EditMaskString(EditMaskKeys.ENTERPRISE_GUID)]
	public string? Creator { get; set; }
	/// <summary>
	/// Copies Creator into the transport filter through PrepareString, then defers to base for the
	/// remaining fields.
	/// </summary>
	protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
	{
		((TPokerTableFilter)baseFilter).creator = this.Creator.PrepareString();
		return base.InitFilter(baseFilter);
	}
}
