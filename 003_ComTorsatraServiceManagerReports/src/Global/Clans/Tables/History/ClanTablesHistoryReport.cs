/*
 * Wraps one poker table history record for a clan table as a report row. It adds who created the
 * table, which clan owns it, and the table's total pot and rake to the inherited table fields.
 * GetOrderProperties fixes the column order.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History; 

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.TablesHistory;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.TransportLayer;

[ClassVersion("1.2")]
internal class ClanTablesHistoryReport: PokerTableGroupHistoryReport
{
	/// <summary>
	/// Creator is filled only when the transport carries an initiator, so it stays null otherwise.
	/// Its text joins the initiator type's dictionary caption and the initiator's name with a
	/// space: a caption "X" and a name "Y" give "X Y".
	/// </summary>
	protected ClanTablesHistoryReport(TPokerTable transport, IServer server): base(transport, server)
	{
		var creator = transport.creator.GetInitiator();
		if (creator != null)
		{
			var initiatorType = ServerDictionaries.GetDictionary("DYID_INITIATOR_TYPE")[creator.Type];
			this.Creator = initiatorType + " " + creator.Name;
		}
		
		var clan = transport.owner.GetInitiator();
		this.Clan = new InitiatorExplorerLink(clan, server);
		this.Pot = transport.pot.GetMoney();
		this.Rake = transport.rake.GetMoney();
	}

	protected ClanTablesHistoryReport()
	{
	}

	[CommonCategory]
	public string Creator { get; }

	[CommonCategory]
	[ShowLinkButton]
	public ExplorerLink Clan { get; }

	[CommonCategory]
	[DisplayText("Currency")]
	[FeatureNot(FeatureKeys.CGCLUBS_SPECIFIC)]
	public string Currency => this.MoneyType;

	[CommonCategory]
	[DisplayText("Total pot")]
	public Money Pot { get; }

	[CommonCategory]
	[DisplayText("Total rake")]
	public Money Rake { get; }
	public override string GetCaption() => "Clan table history";

	public override string[] GetOrderProperties() => 
		["Creator", "Clan", "Currency", "GameType", "Name", "Seats", "StakeAnte", "IsOpened", 
		"Attributes", "Hands", "Pot", "Rake", "JackpotName", "StartDate", "FinishDate"];
}
