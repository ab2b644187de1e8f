/*
 * Report action that opens the clan table settings window for one selected row. It gathers the
 * session's games, money format and dictionary lookups into a ClanTableSettingsData, and pairs it
 * with a service for that row's server.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History.View;
using Com.Torsatra.ServiceManager.ReportsBase;
using System.Windows;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History;

internal class ViewClanTableAction : SingleSelectionAction
{
	protected override string Permission => "View clan table";

	public override string GetCaption() => "View clan table";

	protected override void Execute(BLBase selectedObject)
	{
		var server = selectedObject.Server;
		var sessionData = SessionDataCache.Instance[server];
		// The selected object must be a ClanTablesHistoryReport. Its WalletId gives the starting
		// cash money format, which the window's view model replaces when it loads.
		var table = (ClanTablesHistoryReport)selectedObject;
		var serverDictionaries = AllDictionaries.Instance.GetDictionaries(server);
		var data = new ClanTableSettingsData
		{
			Games = sessionData.GamesConfig.GamesDictionary,
			MoneyFormat = sessionData.ServerFormatProvider.GetWalletFormat(PocketType.Cash, table.WalletId),
			ChatAccessNames = serverDictionaries.GetDictionary("DYID_CHAT_ACCESSIBILITY"),
			InitiatorTypeNames = serverDictionaries.GetDictionary("DYID_INITIATOR_TYPE")
		};
		var service = new ClanTableSettingsService(server);
		var window = new ClanTableSettingsWindow(new(selectedObject.Guid, data, service));
		window.Show();
	}
}
