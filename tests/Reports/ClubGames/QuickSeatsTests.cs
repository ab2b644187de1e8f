/*
 * Drives the quick seat blocks list under Poker settings through a ServerExplorer, the way a user
 * does: log in, open the node, then read or select rows. Row looks a block up by name among the
 * rows the explorer last loaded, so a lookup made after a reload sees the fresh objects. The list
 * test only reads the shared ClubGames server. The status test changes blocks on a server of its
 * own, and the delete test removes a block, so both check their results by reloading until a
 * condition holds rather than by assuming row order.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report.ChangeStatus;
using Com.Torsatra.ServiceManager.ReportsBase;

using Com.Torsatra.ServiceManager.Tests.Forms;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.ClubGames
{
    public class QuickSeatsTests
    {
        /// <summary>
        /// SingleOrDefault gives null when no row carries the name, which the delete test relies on
        /// to see a block gone; two rows with one name throw, and so does the cast if the current
        /// report holds rows of another type.
        /// </summary>
        private static QuickSeatBlockReport Row(ServerExplorer explorer, string name)
        {
            return explorer.Rows.Cast<QuickSeatBlockReport>().SingleOrDefault(row => row.Name == name);
        }

        /// <summary>
        /// OpenNode is awaited before the pair is returned, so callers can call Row on the explorer
        /// straight away.
        /// </summary>
        private static async Task<(IServer, ServerExplorer)> Open()
        {
            var server = await ClubGamesSession.Login();
            var explorer = new ServerExplorer();
            await explorer.OpenNode(server, ClubGamesSession.Node("Poker settings", "Quick seats"));
            return (server, explorer);
        }

        [Fact]
        public async Task QuickSeatListShowsBlocksWithCategoryGamesAttributesAndCurrencies()
        {
            var (_, explorer) = await Open();
            var holdem = Row(explorer, "Hold'em tables");
            Assert.Equal("Cash games", holdem.Category);
            Assert.Equal(QuickSeatBlockStatus.Active, holdem.Status);
            Assert.Equal("Active", holdem.StatusString);
            // Games by caption, currencies by wallet; attributes split into included and excluded.
            Assert.Equal(new[] { "Omaha Pot Limit", "Texas Hold'em No Limit" }, holdem.Games);
            Assert.Equal(new[] { "USD", "EUR" }, holdem.Currencies);
            Assert.Equal(new[] { "Fast" }, holdem.Attributes.IncludeAttributes);
            Assert.Equal(new[] { "Deep" }, holdem.Attributes.ExcludeAttributes);
            // A banner offers no games.
            var banner = Row(explorer, "Weekend promo");
            Assert.Null(banner.Games);
            Assert.Null(banner.Attributes);

            ((QuickSeatBlockReportFilter)explorer.CurrentFilter).Active.Selected = false;
            await explorer.LoadReport();
            Assert.Equal(new[] { "Find a table", "Sit and go list" }, explorer.Rows.Cast<QuickSeatBlockReport>().Select(row => row.Name).OrderBy(n => n));
        }

        [Fact]
        public async Task ActivateAndDeactivateNeedOneCategoryAndKeepTheCategoryEditable()
        {
            // A server of its own: the blocks' status changes here.
            var server = await ReportsSession.LoginToOwnServer("pokeradmin");
            var explorer = new ServerExplorer();
            await explorer.OpenNode(server, ClubGamesSession.Node("Poker settings", "Quick seats"));
            var activate = ActionManager.Instance.GetAction(typeof(ActivateQuickSeatAction));
            var deactivate = ActionManager.Instance.GetAction(typeof(DeactivateQuickSeatAction));
            // Hold'em tables starts active and Find a table inactive; both variables keep the rows
            // as first loaded, whose Guid and CategoryId are still used after the status changes.
            var holdem = Row(explorer, "Hold'em tables");
            var wizard = Row(explorer, "Find a table");

            // Blocks of two categories: neither action.
            explorer.SetSelectedObjects(new[] { wizard, Row(explorer, "Sit and go list") });
            Assert.Equal(ActionState.Disabled, activate.CheckActionState(new ActionArgs(explorer, false)));
            Assert.Equal(ActionState.Disabled, deactivate.CheckActionState(new ActionArgs(explorer, false)));
            // Only active blocks: nothing to activate.
            explorer.SetSelectedObjects(new[] { holdem });
            Assert.Equal(ActionState.Disabled, activate.CheckActionState(new ActionArgs(explorer, false)));
            Assert.Equal(ActionState.Normal, deactivate.CheckActionState(new ActionArgs(explorer, false)));

            // A selection of one active and one inactive block of the same category is allowed;
            // the wait below checks only the block that was inactive.
            explorer.SetSelectedObjects(new[] { holdem, wizard });
            activate.Call(new ActionArgs(explorer, false));
            // The condition calls Row again on every check instead of reading the earlier wizard
            // object, so it sees the rows of the latest load.
            await ReportsSession.ReloadUntil(explorer, () => Row(explorer, "Find a table").Status == QuickSeatBlockStatus.Active);
            // Selects the reloaded Hold'em row, since holdem still refers to the object loaded
            // before activation.
            explorer.SetSelectedObjects(new[] { Row(explorer, "Hold'em tables") });
            deactivate.Call(new ActionArgs(explorer, false));
            await ReportsSession.ReloadUntil(explorer, () => Row(explorer, "Hold'em tables").Status == QuickSeatBlockStatus.Inactive);

            // The category opens with its blocks as they were, in their new status.
            var (editor, initData) = QuickSeatCategoryTests.Editor(server, holdem, new TestDialogService());
            await editor.Edit(holdem.Guid, holdem.CategoryId, initData);
            var blocks = editor.QuickSeatBlocksListViewModel.Blocks;
            Assert.Equal(new[] { "Hold'em tables", "Find a table", "Weekend promo" }, blocks.Select(block => block.Name));
            Assert.Equal((false, "rule-tables"), (blocks[0].Active, blocks[0].AccessRuleId.Value));
            Assert.True(blocks[1].Active);
            Assert.Equal("Texas Hold'em", blocks[2].Link.GetLink().Target);
        }

        [Fact]
        public void DeleteAsksFirstAndTheDeletedBlockLeavesTheList() => UiThread.Run(async () =>
        {
            var (_, explorer) = await Open();
            var delete = ActionManager.Instance.GetAction(typeof(DeleteQuickSeatAction));
            explorer.SetSelectedObjects(new[] { Row(explorer, "Old banner") });
            // Normal, so the explorer enables it only for an admin with its permission.
            Assert.Equal(ActionState.Normal, delete.CheckActionState(new ActionArgs(explorer, false)));

            // The returned collection holds the messages shown; the assertion below requires
            // exactly one question that names the block.
            var shown = Dialogs.Answer("No");
            delete.Call(new ActionArgs(explorer, false));
            Assert.Contains("delete quick seat 'Old banner'", Assert.Single(shown));
            // After the No, the list is reloaded and the block is selected again from the fresh
            // rows, so the second delete acts on the current object.
            await explorer.LoadReport();
            explorer.SetSelectedObjects(new[] { Row(explorer, "Old banner") });

            Dialogs.Answer("Yes");
            delete.Call(new ActionArgs(explorer, false));
            // After a Yes the block is expected to leave the list, which Row reports as null.
            await ReportsSession.ReloadUntil(explorer, () => Row(explorer, "Old banner") == null);
        });
    }
}
