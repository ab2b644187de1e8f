/*
 * Tests three poker club-games reports: the table-group list with its Enable and Disable actions,
 * the table history report with its filters, and the private tables settings with the action that
 * opens a rake structure. Each test logs in through ClubGamesSession, opens a tree node in a new
 * ServerExplorer and reads the loaded Rows. The selection is set with SetSelectedObjects before an
 * action's state is checked or the action is called, and the expected state changes with that
 * selection. The server applies enable and disable later, so those results are awaited with
 * ReportsSession.ReloadUntil instead of a single reload.
 */
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.TablesHistory;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.PrivateTables;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups;
using Com.Torsatra.ServiceManager.ReportsBase;

using Com.Torsatra.ServiceManager.Tests.Forms;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.ClubGames
{
    public class PokerTablesTests
    {
        /// <summary>
        /// Looks up the single loaded row with that name; Single throws when the name is missing or
        /// repeated. The tests call it again after every reload, so a row object from an earlier
        /// load is never reused.
        /// </summary>
        private static PokerTableReport Row(ServerExplorer explorer, string name)
        {
            return explorer.Rows.Cast<PokerTableReport>().Single(row => row.Name == name);
        }

        [Fact]
        public void TableListShowsTableGroupsAndEnableDisableFollowTheirStatus() => UiThread.Run(async () =>
        {
            var server = await ClubGamesSession.Login();
            var node = ClubGamesSession.Node("Poker settings", "Poker tables");
            var explorer = new ServerExplorer();
            // OpenNode loads the node's report, so the rows can be read straight after it.
            await explorer.OpenNode(server, node);
            // Boost pools are not table groups.
            Assert.Equal(new[] { "Hold'em 1/2", "Omaha 5/10" }, explorer.Rows.Cast<PokerTableReport>().Select(row => row.Name).OrderBy(n => n));
            var holdem = Row(explorer, "Hold'em 1/2");
            Assert.Equal("1/2", holdem.Stakes);
            Assert.Equal("US Dollar", holdem.Wallet);

            // The actions are looked up by type from the shared ActionManager, and each check or
            // call receives the explorer and its current selection.
            var enable = ActionManager.Instance.GetAction(typeof(EnablePokerTableGroup));
            var disable = ActionManager.Instance.GetAction(typeof(DisablePokerTableGroup));
            // One active row among the selected disables Enable; Disable needs every row active.
            explorer.SetSelectedObjects(explorer.Rows);
            // Both rows are selected and only Hold'em is active, so Enable and Disable are both
            // off.
            Assert.Equal(ActionState.Disabled, enable.CheckActionState(new ActionArgs(explorer, false)));
            Assert.Equal(ActionState.Disabled, disable.CheckActionState(new ActionArgs(explorer, false)));
            // With only the active Hold'em row selected, Enable stays off and Disable turns
            // Normal.
            explorer.SetSelectedObjects(new[] { holdem });
            Assert.Equal(ActionState.Disabled, enable.CheckActionState(new ActionArgs(explorer, false)));
            Assert.Equal(ActionState.Normal, disable.CheckActionState(new ActionArgs(explorer, false)));

            // Declined, nothing is sent; agreed, the group is enabled, then disabled again.
            explorer.SetSelectedObjects(new[] { Row(explorer, "Omaha 5/10") });
            // Answer sets the reply to the next confirmation and returns the questions shown.
            // Assert.Single then requires exactly one question, the enable one.
            var shown = Dialogs.Answer("No");
            enable.Call(new ActionArgs(explorer, false));
            Assert.Contains(Resources.QUESTION_ENABLE_TABLE_GROUP, Assert.Single(shown));
            // Reloading shows that the declined question left Omaha inactive.
            await explorer.LoadReport();
            Assert.False(Row(explorer, "Omaha 5/10").Active);
            explorer.SetSelectedObjects(new[] { Row(explorer, "Omaha 5/10") });
            Dialogs.Answer("Yes");
            enable.Call(new ActionArgs(explorer, false));
            // The enable is applied later, so the report is reloaded until the Omaha row reads
            // active.
            await ReportsSession.ReloadUntil(explorer, () => Row(explorer, "Omaha 5/10").Active);
            ((PokerTableReportFilter)explorer.CurrentFilter).Active.Selected = true;
            // The filter now keeps active groups only, and both groups are active, so both rows
            // are listed.
            await explorer.LoadReport();
            Assert.Equal(2, explorer.Rows.Count);

            explorer.SetSelectedObjects(new[] { Row(explorer, "Omaha 5/10") });
            shown = Dialogs.Answer("Yes");
            disable.Call(new ActionArgs(explorer, false));
            Assert.Contains(Resources.QUESTION_DISABLE_TABLE_GROUP, Assert.Single(shown));
            // The active-only filter is still set, so the disabled group drops out and one row
            // remains once the change lands.
            await ReportsSession.ReloadUntil(explorer, () => explorer.Rows.Count == 1);
            Assert.Equal("Hold'em 1/2", ((PokerTableReport)Assert.Single(explorer.Rows)).Name);
        });

        [Fact]
        public async Task TableHistoryFiltersByStatusAndGameAndKnowsItsSettings()
        {
            var server = await ClubGamesSession.Login();
            var explorer = new ServerExplorer();
            await explorer.OpenNode(server, ClubGamesSession.Node("Poker history", "Poker table history"));
            var filter = (PokerTableHistoryForServerReportFilter)explorer.CurrentFilter;
            // A range with neither bound lets every history row through, whatever its dates.
            filter.DatePeriod = new BLDateTimeRange(null, null);
            await explorer.LoadReport();
            var rows = explorer.Rows.Cast<PokerTableGroupHistoryReport>().ToList();
            Assert.Equal(5, rows.Count); // with the two clan tables of data/global.json
            var holdem = rows.Single(row => row.Name == "Hold'em 1/2 #1");
            Assert.Equal("Texas Hold'em", holdem.GameType);
            Assert.Equal("US Dollar", holdem.MoneyType);
            Assert.Equal("1/2", holdem.StakeAnte);
            // SettingsId links the history row to the table group's settings, and
            // IsTableSettingActive reports whether that group is active.
            Assert.Equal("poker-table-group-holdem", holdem.SettingsId.Value);
            Assert.True(holdem.IsTableSettingActive);
            // A private table's settings are not a table group's.
            Assert.True(rows.Single(row => row.Name == "Friends only").PrivateTable);

            // Status true keeps only rows whose settings are active.
            filter.Status = true;
            await explorer.LoadReport();
            Assert.Equal("Hold'em 1/2 #1", ((PokerTableGroupHistoryReport)Assert.Single(explorer.Rows)).Name);
            // Status is cleared first so that only the game filter narrows the list. The game keys
            // are chosen by their display text, "Omaha".
            filter.Status = null;
            filter.GameType.Select(filter.GameType.Items.Keys.Where(key => filter.GameType.Items[key] == "Omaha"));
            await explorer.LoadReport();
            Assert.Equal("Omaha 5/10 #1", ((PokerTableGroupHistoryReport)Assert.Single(explorer.Rows)).Name);

            // The stakes, attributes, the table group's tags, the jackpot, a hand and a player who sat.
            async Task<string> Listed()
            {
                // Reloads with the current filter and joins the sorted row names with commas, so
                // no match gives the empty string.
                await explorer.LoadReport();
                return string.Join(", ", explorer.Rows.Cast<PokerTableGroupHistoryReport>().Select(row => row.Name).OrderBy(name => name));
            }

            // The game selection is cleared with an empty array. After that, each filter is set
            // alone and reset to null after its check, so the filters never add up.
            filter.GameType.Select(new object[0]);
            filter.HighStakes = true;
            Assert.Equal("Omaha 5/10 #1", await Listed());
            filter.HighStakes = null;
            filter.Attributes = new[] { "Deep" };
            Assert.Equal("Omaha 5/10 #1", await Listed());
            filter.Attributes = null;
            filter.Tags = new[] { "Featured" };
            Assert.Equal("Hold'em 1/2 #1", await Listed());
            filter.Tags = null;
            filter.JackpotName = "bad beat";
            Assert.Equal("Hold'em 1/2 #1", await Listed());
            filter.JackpotName = null;
            filter.Hand = "PT-2001";
            Assert.Equal("Omaha 5/10 #1", await Listed());
            filter.Hand = null;
            filter.Nickname = "fan";
            Assert.Equal("Hold'em 1/2 #1", await Listed());
            // The nickname stays set here, so the login is combined with it and no table matches
            // both.
            filter.PlayerLogin = "windfaller";
            Assert.Equal("", await Listed());
        }

        [Fact]
        public async Task PrivateTablesSettingOpensItsRakeStructureOnlyWhenLinked()
        {
            var server = await ClubGamesSession.Login();
            var explorer = new ServerExplorer();
            await explorer.OpenNode(server, ClubGamesSession.Node("Poker settings", "Private tables settings"));
            var rows = explorer.Rows.Cast<BLPokerPrivateTablesSetting>().ToList();
            var open = ActionManager.Instance.GetAction(typeof(OpenRakeStructureAction));

            // Single requires exactly one setting with a linked rake structure and exactly one
            // without.
            explorer.SetSelectedObjects(new[] { rows.Single(row => row.RakeStructureGuid != null) });
            Assert.Equal(ActionState.Normal, open.CheckActionState(new ActionArgs(explorer, false)));
            explorer.SetSelectedObjects(new[] { rows.Single(row => row.RakeStructureGuid == null) });
            Assert.Equal(ActionState.Disabled, open.CheckActionState(new ActionArgs(explorer, false)));
        }
    }
}
