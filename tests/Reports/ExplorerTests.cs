/*
 * Drives open reports end to end through an explorer controller. A session helper logs in and
 * opens a report node, and each test then edits value view models found by caption in the single
 * filter group. It then calls ApplyFilter or LoadReport and checks both the typed CurrentFilter
 * built from the panel and the rows that come back. Several tests grant a licensed feature to the
 * server through FeatureManager and reopen the node, because fields and columns are built when a
 * node opens. The helpers Field, HasField, Tick and OpenPeriod all assume the filter layout holds
 * exactly one group item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters.Initiator;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.TablesHistory;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Windfall.TablesHistory;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Tests.Forms;
using Com.Torsatra.ServiceManager.Tests.Reports.Casino;
using Com.Torsatra.ServiceManager.Tests.Reports.ClubGames;
using Com.Torsatra.ServiceManager.Tests.Reports.Global;
using Com.Torsatra.ServiceManager.Tests.Reports.Poker;
using Com.Torsatra.ServiceManager.Tests.Reports.Users;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Items;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Bool;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Range;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Text;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Time;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports
{
    /// <summary>
    /// The open report as an explorer shows it: its filter panel, the changes the actions hand back,
    /// its summed money and its session statistics.
    /// </summary>
    public class ExplorerTests
    {
        /// <summary>
        /// RunClassConstructor runs CasinoTests' type initializer at most once, so it does no harm
        /// if that class has already been loaded by its own tests.
        /// </summary>
        static ExplorerTests()
        {
            // The casino reports are registered once, by the casino tests.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CasinoTests).TypeHandle);
        }

        /// <summary>
        /// A value typed in the panel marks the layout changed. ApplyFilter copies it into the
        /// filter's Name and reloads, and afterwards the layout counts as unchanged again.
        /// </summary>
        [Fact]
        public async Task TheFilterPanelsValuesLoadTheReportAgain()
        {
            var server = await GlobalSession.Login();
            var explorer = await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Cashier", "Promotional codes"));
            // More than one row is required first, so the single row asserted after filtering
            // shows that the filter really narrowed the list.
            Assert.True(explorer.Rows.Count > 1);
            var group = explorer.FilterLayout.Items.OfType<GroupLayoutItemViewModel>().Single();
            // The cast assumes the Promotional code field is a plain untyped value editor; any
            // other editor type would throw InvalidCastException here.
            var name = (SimpleValueLayoutItemValueViewModel<object>)group.Items.Single(field => field.Caption == "Promotional code").ValueViewModel;

            name.Value = "partner";
            Assert.True(explorer.FilterLayout.IsChanged);
            await explorer.ApplyFilter();

            // The filter keeps the lowercase text as typed, while the single row it loads is named
            // in capitals, so the match found it regardless of case.
            Assert.Equal("partner", ((BLPromoCodeListFilter)explorer.CurrentFilter).Name);
            Assert.Equal("PARTNER1", ((BLPromoCodeListItem)Assert.Single(explorer.Rows)).Name);
            Assert.False(explorer.FilterLayout.IsChanged);
        }

        /// <summary>
        /// Finds a field's value view model by caption inside the panel's only group. Single throws
        /// if there is no group, more than one group, or a missing or duplicate caption, so a bad
        /// lookup fails the test right here.
        /// </summary>
        private static ILayoutItemValueViewModel Field(BLControllerBase explorer, string caption) =>
            explorer.FilterLayout.Items.OfType<GroupLayoutItemViewModel>().Single().Items.Single(field => field.Caption == caption).ValueViewModel;

        /// <summary>
        /// Uses the same lookup as Field but with Any, so a missing caption yields false instead of
        /// throwing; this is how a hidden field is proved absent.
        /// </summary>
        private static bool HasField(BLControllerBase explorer, string caption) =>
            explorer.FilterLayout.Items.OfType<GroupLayoutItemViewModel>().Single().Items.Any(field => field.Caption == caption);

        /// <summary>
        /// Without the SHORT_ID feature, the Short ID field and column are absent. They appear only
        /// after the feature is added and the node reopened, because OpenNode rebuilds the panel
        /// and the columns. The test then checks period parsing and the optional end date.
        /// </summary>
        [Fact]
        public async Task APeriodChangedInThePanelLoadsItsRowsAndOnlyFieldsAndColumnsTheServerIsLicensedForAreShown()
        {
            var server = await ReportsSession.LoginToOwnServer("casinoadmin");
            var node = ReportsSession.Node(ServerExplorer.NAME, "Casino", "Game sessions");
            var explorer = await ReportsSession.Open(server, node);
            // The report opens with no rows, so every count asserted later comes from an applied
            // filter.
            Assert.Empty(explorer.Rows);
            Assert.Single(explorer.FilterLayout.Items);
            // Comment is not in the filter's list.
            Assert.False(HasField(explorer, "Ids") || HasField(explorer, "PageSize") || HasField(explorer, "Short ID") || HasField(explorer, "Comment"));
            Assert.DoesNotContain(explorer.ReportData.ReportDescriptors, column => column.Name == nameof(BLGameSession.PlayerShortId));
            // Adding the feature alone leaves the open panel as it was; the following OpenNode is
            // what picks it up.
            FeatureManager.Instance.AddFeature(FeatureKeys.SHORT_ID, new BLFeatureConfigItem(nameof(FeatureKeys.SHORT_ID), null), server);
            await explorer.OpenNode(server, node);
            Assert.True(HasField(explorer, "Short ID"));
            Assert.Contains(explorer.ReportData.ReportDescriptors, column => column.Name == nameof(BLGameSession.PlayerShortId));

            var period = (RangeLayoutItemValueViewModel)Field(explorer, "Start date");
            // From is set as a DateTime and To as a string, so the range takes both; the filter
            // value asserted below shows the string was parsed to a DateTime.
            period.From = new System.DateTime(2026, 12, 1);
            period.To = "2026-12-31";
            await explorer.ApplyFilter();

            Assert.Equal(2, explorer.Rows.Count);
            Assert.Equal(new System.DateTime(2026, 12, 31), ((CasinoGameSessionReportFilter)explorer.CurrentFilter).StartDatePeriod.To);

            // A bad date typed stays as typed through the day's change, and only the Load refuses it.
            var end = (RangeLayoutItemValueViewModel)Field(explorer, "End date");
            end.From = "31/31/2026";
            ((System.Action)typeof(SystemClock).GetField(nameof(SystemClock.DayChanged), BindingFlags.Instance | BindingFlags.NonPublic).GetValue(SystemClock.Instance))();
            Assert.Equal("31/31/2026", end.From);
            Assert.True(explorer.FilterLayout.IsChanged);
            // ThrowsAnyAsync accepts any exception type; only the message is pinned, and it must
            // contain the text that was typed.
            Assert.Contains("31/31/2026", (await Assert.ThrowsAnyAsync<System.Exception>(explorer.ApplyFilter)).Message);

            // The end date starts unset: a period typed in it is a new one; only finished sessions have one.
            end.From = "2026-12-01";
            await explorer.ApplyFilter();
            Assert.Equal("Book of Gold", ((BLGameSession)Assert.Single(explorer.Rows)).Game);

            // Emptied again as it was loaded, the end is given to the filter open.
            end.From = null;
            await explorer.ApplyFilter();
            // The same two rows come back as with the start period alone, so the emptied end adds
            // no condition.
            Assert.Equal(2, explorer.Rows.Count);
        }

        /// <summary>
        /// Selects exactly the choice item whose Value equals name and clears all the others; a
        /// name that matches no item, null included, leaves nothing selected.
        /// </summary>
        private static void Tick(ILayoutItemValueViewModel choice, string name)
        {
            foreach (var item in ((ChoiceLayoutItemValueViewModel)choice).Items.Items)
            {
                item.IsSelected = item.Value == name;
            }
        }

        /// <summary>
        /// Two players load unfiltered. Ticking one status narrows the list to one row, ticking all
        /// statuses brings both back, and ticking a face narrows it again.
        /// </summary>
        [Fact]
        public async Task AStatusOrAFaceTickedInThePanelLoadsItsRows()
        {
            var server = await UsersSession.Login();
            var explorer = await UsersSession.Open(server, UsersSession.Node(ServerExplorer.NAME, "Players", "Players' limits"));
            Assert.Equal(2, explorer.Rows.Count);

            // Tick leaves only Disabled selected, which counts as a change of the panel before the
            // load.
            Tick(Field(explorer, "Status"), "Disabled");
            Assert.True(explorer.FilterLayout.IsChanged);
            await explorer.ApplyFilter();
            Assert.Equal("bob", ((PlayersRestrictionsReport)Assert.Single(explorer.Rows)).Player.Account);

            // Ticked back as it was loaded, the statuses are given to the filter again.
            foreach (var item in ((ChoiceLayoutItemValueViewModel)Field(explorer, "Status")).Items.Items)
            {
                item.IsSelected = true;
            }

            await explorer.ApplyFilter();
            Assert.Equal(2, explorer.Rows.Count);

            // The faces offered are the server's that the administrator may see.
            Tick(Field(explorer, "Status"), null);
            // Every status was unticked by the Tick with null just above, so the face ticked below
            // is what decides the row that is found.
            var face = (ChoiceLayoutItemValueViewModel)Field(explorer, "Face");
            // Assert.Equal compares sequences element by element, so the order of the face items
            // is checked too.
            Assert.Equal(new[] { "demo", "casino" }, face.Items.Items.Select(item => item.Value));
            Tick(face, "demo");
            await explorer.ApplyFilter();
            Assert.Equal("alice", ((PlayersRestrictionsReport)Assert.Single(explorer.Rows)).Player.Account);
        }

        /// <summary>
        /// The panel's fields must follow the report's own order, and the grid columns must be
        /// exactly the row type's ordered properties after a hidden GuidString column.
        /// </summary>
        [Fact]
        public async Task ClanTablesShowTheFieldsAndColumnsOfTheirListsInTheirOrderAndACurrencyTickedNarrowsTheRows()
        {
            var server = await GlobalSession.Login();
            var explorer = await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Clans", "Tables history"));
            // Wallets, a second editor of the same choice, is not in the list.
            Assert.Equal(new[] { "Period", "Currency", "Game type", "High stakes", "Creator", "Clan", "Table name", "Attributes", "Tags", "Jackpot", "Hand", "Nickname", "Player login", "Opened" },
                explorer.FilterLayout.Items.OfType<GroupLayoutItemViewModel>().Single().Items.Select(field => field.Caption));
            // Both ends of the period are emptied so that no row is cut off by date, leaving the
            // currency as the only condition that narrows the rows.
            OpenPeriod(explorer, "Period");
            Tick(Field(explorer, "Currency"), "Euro");
            await explorer.ApplyFilter();
            var rows = explorer.Rows.Cast<ClanTablesHistoryReport>().ToList();
            // The names are sorted before comparing, so the test does not depend on the order in
            // which the rows arrive.
            Assert.Equal(new[] { "Dolphins pool", "Omaha 5/10 #1" }, rows.Select(row => row.Name).OrderBy(name => name));

            // The grid's hidden GuidString, then the row's list: no Server, Guid, WalletId or other column left out.
            Assert.Equal(new[] { BaseReportData.GUID_STRING }.Concat(rows[0].GetOrderProperties()), explorer.ReportData.ReportDescriptors.Select(column => column.Name));
        }

        /// <summary>
        /// A short id typed as text is parsed into the filter's nullable integer on load. Text that
        /// cannot be parsed makes the load throw with that text in its message, and empty text sets
        /// the id back to null.
        /// </summary>
        [Fact]
        public async Task ABadNumberInThePanelIsTheLoadsErrorAndAnEmptiedOneClearsIt()
        {
            var server = await PokerSession.Login();
            // Short ID is a licensed field, so the feature is granted before the report opens and
            // builds its panel.
            FeatureManager.Instance.AddFeature(FeatureKeys.SHORT_ID, new BLFeatureConfigItem(nameof(FeatureKeys.SHORT_ID), null), server);
            var explorer = await ReportsSession.Open(server, ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.WINDFALL_TABLES));
            var shortId = (SimpleValueLayoutItemValueViewModel<object>)Field(explorer, "Short ID");
            shortId.Value = "12";
            await explorer.ApplyFilter();
            Assert.Equal(12, ((BLPokerWindfallTableFilter)explorer.CurrentFilter).PlayerShortId);

            shortId.Value = "12x";
            // The load is started here and awaited inside ThrowsAnyAsync, which is where its
            // exception is observed.
            var load = explorer.ApplyFilter();
            Assert.Contains("12x", (await Assert.ThrowsAnyAsync<System.Exception>(() => load)).Message);

            shortId.Value = "";
            await explorer.ApplyFilter();
            // Empty text maps to null rather than zero, so the filter no longer restricts by short
            // id.
            Assert.Null(((BLPokerWindfallTableFilter)explorer.CurrentFilter).PlayerShortId);
        }

        /// <summary>
        /// Empties both ends of a range field as strings, so the next load runs with no date limit.
        /// </summary>
        private static void OpenPeriod(BLControllerBase explorer, string caption)
        {
            var period = (RangeLayoutItemValueViewModel)Field(explorer, caption);
            period.From = "";
            period.To = "";
        }

        /// <summary>
        /// Attributes and tags are comma-separated text lists whose entries are trimmed, and a
        /// blank list becomes a null filter. The three-state Opened box narrows the rows when it is
        /// set to yes.
        /// </summary>
        [Fact]
        public async Task AttributesTagsAndOpenedSetInThePanelLoadTheirTables()
        {
            var server = await ClubGamesSession.Login();
            var explorer = await ReportsSession.Open(server, ClubGamesSession.Node("Poker history", "Poker table history"));
            OpenPeriod(explorer, "Period");
            ((TextListLayoutItemValueViewModel)Field(explorer, "Attributes")).Value = "Fast, Deep ";
            await explorer.ApplyFilter();
            // Worked case: the text "Fast, Deep " splits at the comma, and trimming each part
            // gives Fast and Deep.
            Assert.Equal(new[] { "Fast", "Deep" }, ((PokerTableHistoryForServerReportFilter)explorer.CurrentFilter).Attributes);
            Assert.Equal("Omaha 5/10 #1", ((PokerTableGroupHistoryReport)Assert.Single(explorer.Rows)).Name);

            ((TextListLayoutItemValueViewModel)Field(explorer, "Attributes")).Value = " ";
            ((TextListLayoutItemValueViewModel)Field(explorer, "Tags")).Value = "Featured";
            await explorer.ApplyFilter();
            // A value made only of whitespace gives null rather than an empty array, so the
            // attributes condition is dropped.
            Assert.Null(((PokerTableHistoryForServerReportFilter)explorer.CurrentFilter).Attributes);
            Assert.Equal("Hold'em 1/2 #1", ((PokerTableGroupHistoryReport)Assert.Single(explorer.Rows)).Name);

            // Opened is yes, no or either (three states).
            ((TextListLayoutItemValueViewModel)Field(explorer, "Tags")).Value = "";
            var opened = (BoolLayoutItemValueViewModel)Field(explorer, "Opened");
            Assert.True(opened.IsThreeState);
            // Tags are emptied and attributes are blank, so only this flag decides which table
            // loads.
            opened.Value = true;
            await explorer.ApplyFilter();
            Assert.Equal("Hold'em 1/2 #1", ((PokerTableGroupHistoryReport)Assert.Single(explorer.Rows)).Name);
        }

        /// <summary>
        /// An initiator is a type picked from a choice plus free text, and together they form the
        /// filter's InitiatorFilters.
        /// </summary>
        [Fact]
        public async Task AnInitiatorChosenInThePanelLoadsItsAdjustments()
        {
            // The adjustments report is opened on a server logged in with satellites.
            var server = await PokerSession.LoginWithSatellites();
            var explorer = await ReportsSession.Open(server, ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.TM_ADJUSTMENTS));
            OpenPeriod(explorer, "Reporting period");
            await explorer.ApplyFilter();
            Assert.Contains(explorer.Rows, row => ((BLTournamentMoneyAdjustment)row).Initiator == "admin");

            // The filter starts with no initiator; only an admin is offered.
            var initiator = (ChoiceTextLayoutItemValueViewModel)Field(explorer, "Initiator");
            Assert.Equal(new[] { "Admin" }, initiator.Choice.Items.Items.Select(item => item.Value));
            initiator.Choice.Items.Items.Single().IsSelected = true;
            initiator.Text.Value = "siteadmin";
            await explorer.ApplyFilter();
            // Worked case: the ticked Admin choice and the typed login render as the type, a colon
            // and a space, then the text.
            Assert.Equal("Admin: siteadmin", ((BLTournamentMoneyAdjustmentFilter)explorer.CurrentFilter).InitiatorFilters.ToString());
            Assert.Equal("correction", ((BLTournamentMoneyAdjustment)Assert.Single(explorer.Rows)).Comment);
        }

        /// <summary>
        /// Runs on a UI thread with the explorer registered in FormManager as an open form. The
        /// test calls the disable action on the selected jackpot, answers its confirmation, and
        /// waits for the explorer to reload with the new status.
        /// </summary>
        [Fact]
        public void AnActionsChangeReachesTheReportOpenInTheMainWindow() => UiThread.Run(async () =>
        {
            var server = await ReportsSession.LoginToOwnServer("casinoadmin");
            var explorer = new ServerExplorer();
            // The explorer is registered before the node is opened, because the test expects the
            // action's change to reach a registered open report.
            FormManager.Instance.AddController(explorer);
            await explorer.OpenNode(server, ReportsSession.Node(ServerExplorer.NAME, "Casino", "Jackpots"));
            explorer.SetSelectedObjects(explorer.Rows.Where(row => ((JackpotReport)row).Name == "Gold rush").ToList());
            // The reload task is taken before the action runs, so a reload that finishes quickly
            // is not missed.
            var reloaded = GlobalSession.NextReload(explorer);

            // The answer is arranged before the action runs, since the action asks for
            // confirmation; shown collects the prompts, and exactly one prompt is expected.
            var shown = Dialogs.Answer("OK");
            ActionManager.Instance.GetAction(typeof(DisableJackpotAction)).Call(new ActionArgs(explorer, false));

            Assert.Contains("Disable jackpot?", Assert.Single(shown));
            // Waits at most ten seconds. On timeout Task.WhenAny returns the delay task, so
            // Assert.Same fails instead of the test hanging.
            Assert.Same(reloaded, await Task.WhenAny(reloaded, Task.Delay(10000)));
            var gold = explorer.Rows.Cast<JackpotReport>().Single(row => row.Name == "Gold rush");
            Assert.Equal("jackpot-status-disabled", ((BLBaseGUID)gold.Status.Selected).Value);
        });

        /// <summary>
        /// Two statistics are selected on the filter before loading, and the Statistics column then
        /// formats a row's values as a comma-joined list in the current number format.
        /// </summary>
        [Fact]
        public async Task TournamentPlayersStatisticsShowTheirValues()
        {
            var server = await PokerSession.Login();
            var explorer = await ReportsSession.Open(server, ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.TOURNAMENT_PLAYERS));
            ((BLTournamentPlayersFilter)explorer.CurrentFilter).Statistics.Select(new[] { "VPIP", "Aggression factor" });
            // LoadReport is called directly because the statistics were chosen on the filter
            // object, not through the panel.
            await explorer.LoadReport();
            // Single picks the one row that has statistic values; zero rows or more than one fails
            // here.
            var player = explorer.Rows.Cast<BLTournamentPlayers>().Single(row => row.Statistics.Items.Any());
            // A column of a licensed feature is shown only with it.
            Assert.DoesNotContain(nameof(BLTournamentPlayers.ShortId), explorer.ReportData.PropertyDescriptors.Keys);
            // A grid without a list shows no property marked [Browsable(false)] but its own GuidString.
            Assert.Equal(new[] { BaseReportData.GUID_STRING }, explorer.ReportData.ReportDescriptors.Where(column => !column.IsBrowsable).Select(column => column.Name));
            FeatureManager.Instance.AddFeature(FeatureKeys.SHORT_ID, new BLFeatureConfigItem(nameof(FeatureKeys.SHORT_ID), null), server);
            // Reopening the node after the feature is granted rebuilds the property descriptors,
            // which now include ShortId.
            await explorer.OpenNode(server, ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.TOURNAMENT_PLAYERS));
            Assert.Contains(nameof(BLTournamentPlayers.ShortId), explorer.ReportData.PropertyDescriptors.Keys);

            var statistics = explorer.ReportData.GetPropertyDescriptor(nameof(BLTournamentPlayers.Statistics));
            // Worked case: 23.5 and 2 are each formatted with "N" and joined by a comma and a
            // space, so the expected text follows the culture of the machine running the test.
            Assert.Equal(23.5m.ToString("N") + ", " + 2m.ToString("N"), statistics.ValueFormatter.Format(player.Statistics, player));
            Assert.Equal("SessionStatisticsTooltipTemplate", statistics.ValueDescriptionTemplateKey);
        }
    }
}
