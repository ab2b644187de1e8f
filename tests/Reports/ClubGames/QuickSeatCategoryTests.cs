/*
 * Tests the quick seat category editor behind the "Quick seats" list in poker settings: editing a
 * category's blocks, cloning a block, and the checks a save makes. Open logs in to the test's own
 * server as the poker settings admin and opens the list. Editor then builds the category view
 * model from the row's init data, block view factories, and a category service over several
 * repositories. A test calls Edit or Clone with that init data before touching the block list,
 * saves through Save, and reloads the explorer to read order, status and fields back from the
 * report rows. The block list and the view factories share one messenger instance.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.Block.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report.Edit;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.ReportsBase;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.ClubGames
{
    public class QuickSeatCategoryTests
    {
        /// <summary>
        /// A login to a server stand-in of the test's own, as the poker settings admin, with the
        /// quick seat list open.
        /// </summary>
        private static async Task<(IServer, ServerExplorer)> Open()
        {
            var node = ClubGamesSession.Node("Poker settings", "Quick seats");
            var server = await ReportsSession.LoginToOwnServer("pokeradmin");
            var explorer = new ServerExplorer();
            // Opening the node loads the report, so the rows can be looked up straight away.
            await explorer.OpenNode(server, node);
            return (server, explorer);
        }

        /// <summary>
        /// Single throws unless exactly one loaded row has the name.
        /// </summary>
        private static QuickSeatBlockReport Row(ServerExplorer explorer, string name)
        {
            return explorer.Rows.Cast<QuickSeatBlockReport>().Single(row => row.Name == name);
        }

        /// <summary>
        /// The editor's view model for the row's category, built as QuickSeatsCategoryActionLogic
        /// builds it (short of its window), with the init data it gives Edit and Clone.
        /// </summary>
        internal static (QuickSeatsCategoryViewModel, QuickSeatInitData) Editor(IServer server, QuickSeatBlockReport row, TestDialogService dialogs)
        {
            // The init data for the row's category holds the block UI types that the view
            // factories are created for.
            var initData = new QuickSeatCategoryInitService(server).GetQuickSeatInitData(row.CategoryId);
            // The same messenger goes to the factories and to the block list, so both use one
            // instance.
            var messenger = new DevExpress.Mvvm.Messenger();
            var factories = new QuickSeatViewsFactory(server, messenger).CreateQuickSeatUiTypeViewFactories(initData.QuickSeatBlockUiTypes);
            // The service gets each repository over the same server connection.
            var service = new QuickSeatCategoryService(new QuickSeatRepository(server), new UsedTagsRepository(server), new AccessRuleRepository(server),
                new InternalLinksDataService(server), new SessionContext(server));
            // The init data is returned as well, because Edit and Clone both take it.
            return (new QuickSeatsCategoryViewModel(service, new QuickSeatBlocksListViewModel(factories, messenger), dialogs), initData);
        }

        private static async Task<AsyncCallEventArgs> Save(QuickSeatsCategoryViewModel viewModel)
        {
            // Executing the command does not return the save's result, so the test waits for
            // CategorySaved. RunContinuationsAsynchronously keeps the awaiting test from
            // continuing inside the event handler.
            var saved = new TaskCompletionSource<AsyncCallEventArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
            // The handler is never removed, and TrySetResult ignores any event after the first.
            viewModel.CategorySaved += result => saved.TrySetResult(result);
            viewModel.SaveCommand.Execute(null);
            var answer = await saved.Task;
            // After the event, the view model may still be reloading, so this polls every 10 ms
            // until IsLoading clears.
            while (viewModel.IsLoading)
            {
                await Task.Delay(10);
            }

            return answer;
        }

        [Fact]
        public async Task ManageQuickSeatsStartsOnTheBlockAndSavesTheCategoryInItsNewOrder()
        {
            var (server, explorer) = await Open();
            var wizard = Row(explorer, "Find a table");
            explorer.SetSelectedObjects(new[] { wizard });
            Assert.Equal(ActionState.Normal, ActionManager.Instance.GetAction(typeof(ManageQuickSeatsAction)).CheckActionState(new ActionArgs(explorer, false)));

            var (viewModel, initData) = Editor(server, wizard, new TestDialogService());
            // Edit opens the category and selects the row's own block.
            await viewModel.Edit(wizard.Guid, wizard.CategoryId, initData);
            var list = viewModel.QuickSeatBlocksListViewModel;
            Assert.Equal("Cash games", viewModel.Name);
            Assert.Equal(new[] { "Hold'em tables", "Find a table", "Weekend promo" }, list.Blocks.Select(block => block.Name));
            // The wizard's fields in this category: games and players filter only.
            var block = list.SelectedBlock;
            Assert.Equal("Find a table", block.Name);
            Assert.Equal((true, false, false, true, false), (block.HasGames, block.HasAttributes, block.HasTag, block.HasAccessRule, block.HasLink));
            Assert.Equal(new[] { "OmahaPL" }, block.Games.Where(game => game.IsSelected).Select(game => game.Game.Name));
            Assert.Equal(new[] { "Table regulars", "VIP players" }, block.AccessRules.Select(rule => rule.Name).OrderBy(name => name));
            // Loading alone does not mark the list as changed.
            Assert.False(list.IsChanged);

            block.Name = "Table finder";
            block.Active = true;
            block.Games.Single(game => game.Game.Name == "TexasHoldemNL").IsSelected = true;
            block.AccessRuleId = new BLBaseGUID("rule-vip");
            // Any one of these edits marks the list as changed.
            Assert.True(list.IsChanged);
            // The block starts second. The first move puts it on top, and the second leaves it
            // there, so it saves with Order 1 and Hold'em tables moves to 2.
            list.MoveUpCommand.Execute(null);
            list.MoveUpCommand.Execute(null);
            Assert.True((await Save(viewModel)).IsLoaded);

            await explorer.LoadReport();
            var saved = Row(explorer, "Table finder");
            // The status, kind and players filter come back from the report as edited.
            Assert.Equal((1, QuickSeatBlockStatus.Active, "Wizard", "VIP players"), (saved.Order, saved.Status, saved.QuickSeatType, saved.AccessRule));
            // Both selected games come back under their display names, OmahaPL as "Omaha Pot
            // Limit".
            Assert.Equal(new[] { "Omaha Pot Limit", "Texas Hold'em No Limit" }, saved.Games);
            Assert.Equal(2, Row(explorer, "Hold'em tables").Order);
            // The banner's link came back as it was.
            var (again, _) = Editor(server, saved, new TestDialogService());
            // The earlier init data is used again, since the category has not changed.
            await again.Edit(saved.Guid, saved.CategoryId, initData);
            var banner = again.QuickSeatBlocksListViewModel.Blocks.Single(b => b.Name == "Weekend promo");
            Assert.Equal((InternalLinkType.Game, "Texas Hold'em"), (banner.Link.GetLink().Type, banner.Link.GetLink().Target));
        }

        [Fact]
        public async Task CloneQuickSeatAddsACopyAfterTheBlockThatIsSavedAsANewBlock()
        {
            var (server, explorer) = await Open();
            var holdem = Row(explorer, "Hold'em tables");
            explorer.SetSelectedObjects(new[] { holdem });
            Assert.Equal(ActionState.Normal, ActionManager.Instance.GetAction(typeof(CloneQuickSeatAction)).CheckActionState(new ActionArgs(explorer, false)));

            var (viewModel, initData) = Editor(server, holdem, new TestDialogService());
            // Clone inserts a copy right after its source block and selects the copy.
            await viewModel.Clone(holdem.Guid, holdem.CategoryId, initData);
            var list = viewModel.QuickSeatBlocksListViewModel;
            Assert.Equal(new[] { "Hold'em tables", "Hold'em tables", "Find a table", "Weekend promo" }, list.Blocks.Select(block => block.Name));
            Assert.Same(list.Blocks[1], list.SelectedBlock);
            // The copy has no Guid, so the save creates it as a new block.
            Assert.Null(list.SelectedBlock.GetBlock().Guid);
            list.SelectedBlock.Name = "Hold'em copy";
            Assert.True((await Save(viewModel)).IsLoaded);

            await explorer.LoadReport();
            var copy = Row(explorer, "Hold'em copy");
            Assert.NotEqual(holdem.Guid, copy.Guid);
            // The copy takes order 2 behind its source and keeps its tag and players filter.
            Assert.Equal((2, "featured", "Table regulars"), (copy.Order, copy.Tag, copy.AccessRule));
            Assert.Equal(holdem.Games, copy.Games);
            Assert.Equal(new[] { "Fast" }, copy.Attributes.IncludeAttributes);
            Assert.Equal(new[] { "Deep" }, copy.Attributes.ExcludeAttributes);
            // Inserting the copy pushes Find a table from order 2 to 3.
            Assert.Equal(3, Row(explorer, "Find a table").Order);
        }

        [Fact]
        public async Task SaveChecksNamesAndTheCategorysBlockKindsAndDeletesTheBlocksLeftOut()
        {
            var (server, explorer) = await Open();
            var sng = Row(explorer, "Sit and go list");
            var dialogs = new TestDialogService();
            var (viewModel, initData) = Editor(server, sng, dialogs);
            await viewModel.Edit(sng.Guid, sng.CategoryId, initData);
            var list = viewModel.QuickSeatBlocksListViewModel;
            // The category allows list blocks only; its banner has a config, so it shows.
            Assert.Equal(QuickSeatBlockType.List, Assert.Single(list.AllowedUiTypes).BlockType);
            Assert.Equal(new[] { "Sit and go list", "Old banner" }, list.Blocks.Select(block => block.Name));
            // The category's config knows only the List kind, so asking for Wizard throws with
            // that message.
            var config = (await new QuickSeatRepository(server).GetQuickSeatCategoryConfig(sng.CategoryId)).Value;
            Assert.Equal("Cant find config for block type: Wizard", Assert.Throws<TorsatraException>(() => config.GetQuickSeatBlockConfig(QuickSeatBlockType.Wizard)).Message);
            // A field the kind lacks here is not sent: the list block has no players filter.
            list.SelectedBlock.AccessRuleId = new BLBaseGUID("rule-vip");
            Assert.Null(list.SelectedBlock.GetBlock().AccessRuleId);

            // The new block is added with the category's only allowed kind, starts inactive and
            // has no name.
            list.AddBlockCommand.Execute(list.AllowedUiTypes.Single());
            Assert.Equal(QuickSeatBlockStatus.Inactive, list.SelectedBlock.GetBlock().Status);
            // The missing name is reported as an error through the dialog service.
            viewModel.SaveCommand.Execute(null);
            Assert.Equal(new[] { "Each quick seat needs a name." }, dialogs.Errors);
            list.SelectedBlock.Name = "Turbo list";

            // The banner is a kind the category does not allow: nothing is kept.
            var refused = await Save(viewModel);
            Assert.False(refused.IsLoaded);
            // The refusal comes back as a logic error with code BLOCK_TYPE_NOT_ALLOWED.
            Assert.Equal("BLOCK_TYPE_NOT_ALLOWED", refused.LogicErrors.Single().Code);
            await explorer.LoadReport();
            // After the refused save, the reloaded list has no Turbo list row.
            Assert.DoesNotContain(explorer.Rows.Cast<QuickSeatBlockReport>(), row => row.Name == "Turbo list");

            // Removes the selected block, the unnamed new one. Old banner is then selected and
            // removed as well.
            list.RemoveBlockCommand.Execute(null);
            list.SelectedBlock = list.Blocks.Single(block => block.Name == "Old banner");
            list.RemoveBlockCommand.Execute(null);
            // AddBlock adds a list block by its kind.
            list.AddBlock(QuickSeatBlockType.List);
            list.SelectedBlock.Name = "Turbo list";
            // The save deletes the blocks that were left out, so the category keeps exactly two
            // rows, in order.
            Assert.True((await Save(viewModel)).IsLoaded);
            await explorer.LoadReport();
            var rows = explorer.Rows.Cast<QuickSeatBlockReport>().Where(row => row.Category == "Sit and go").OrderBy(row => row.Order);
            Assert.Equal(new[] { "Sit and go list", "Turbo list" }, rows.Select(row => row.Name));
        }
    }
}
