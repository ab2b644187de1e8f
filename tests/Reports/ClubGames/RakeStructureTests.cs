/*
 * Tests the rake structure settings: the list node and its actions, the editor view model in
 * create, edit and view modes, its validation, and the transport form of a structure.
 * ClubGamesSession sets up a GameServer channel and registers the ClubGames area once, in its
 * static constructor, before any test can log in or look up a node. ViewModel builds the editor
 * over one server and a TestDialogService, whose Answer decides every replace question and whose
 * Errors collects the error messages. Save and Run turn the view model's commands and events into
 * awaitable tasks, so each test reads its results in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure.View;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.Tests.Forms;

using DevExpress.Mvvm;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.ClubGames
{
    /// <summary>
    /// The ClubGames area's registration, done once, and a login (as the poker settings admin) to a
    /// server stand-in of its own.
    /// </summary>
    internal static class ClubGamesSession
    {
        public const string Url = "http://clubgames.test/";

        /// <summary>
        /// Runs once, the first time Login or Node is called, so the channel and the node tree
        /// exist before either is used; reading Url alone does not run it, because Url is a
        /// constant.
        /// </summary>
        static ClubGamesSession()
        {
            ServerManager.Instance.SetChannel(Url, new GameServer());
            ClubGamesRegistrator.Register();
        }

        /// <summary>
        /// Calling this runs the static constructor above first, so callers need no separate setup
        /// step.
        /// </summary>
        public static Task<ServerConnect> Login() => ReportsSession.LoginAt(Url, "pokeradmin");

        public static BLReportNode Node(params string[] path)
        {
            // The first caption is matched with First among the explorer's top nodes and each
            // later one with Single among the children, so a missing caption throws, and so does a
            // child caption that appears twice.
            var node = ReportNodesManager.Instance.GetNodes(ServerExplorer.NAME).First(n => n.Caption == path[0]);
            foreach (var caption in path.Skip(1))
            {
                node = node.Children.Single(n => n.Caption == caption);
            }

            return node;
        }
    }

    /// <summary>
    /// Answers the questions as told and keeps the errors shown.
    /// </summary>
    internal class TestDialogService : DialogService
    {
        /// <summary>
        /// Defaults to true, so a test that never sets it agrees to every question.
        /// </summary>
        public bool Answer { get; set; } = true;

        public List<string> Errors { get; } = new List<string>();

        public override bool ShowQuestionMessage(string message) => Answer;

        /// <summary>
        /// Messages are collected instead of shown, so a test can count how many errors a
        /// validation raised.
        /// </summary>
        public override void ShowErrorMessage(string message) => Errors.Add(message);
    }

    public class RakeStructureTests
    {
        private static RakeStructureViewModel ViewModel(IServer server, TestDialogService dialogs)
        {
            return new RakeStructureViewModel(new RakeStructureRepository(server), new SessionContext(server), new AdminPermissionService(server), dialogs);
        }

        /// <summary>
        /// Saves as the window's Save button does and waits for the server's answer.
        /// </summary>
        private static Task<AsyncCallEventArgs> Save(RakeStructureViewModel viewModel)
        {
            // Executing the command hands back no result, so the StructureSaved event completes
            // the task; TrySetResult keeps a second raise from throwing.
            var saved = new TaskCompletionSource<AsyncCallEventArgs>();
            viewModel.StructureSaved += result => saved.TrySetResult(result);
            viewModel.SaveCommand.Execute(null);
            return saved.Task;
        }

        /// <summary>
        /// Runs an asynchronous command as a click does and waits until it has run.
        /// </summary>
        private static async Task Run(IDelegateCommand command, object parameter)
        {
            command.Execute(parameter);
            // The cast requires the command to be an asynchronous one; the loop polls IsExecuting
            // every 10 ms and returns once it is false.
            while (((IAsyncCommand)command).IsExecuting)
            {
                await Task.Delay(10);
            }
        }

        /// <summary>
        /// Takes the range bounds, then rake, per-pot and maximum rake, in the same order as the
        /// item properties.
        /// </summary>
        private static RakeStructureItemViewModel Tier(int from, int to, decimal rake, decimal perPot, decimal maxRake)
        {
            return new RakeStructureItemViewModel { Range = new LinkedRange(from, to), Rake = rake, PerPot = perPot, MaxRake = maxRake };
        }

        [Fact]
        public async Task RakeStructureListIsRegisteredAndFiltersByNameAndUse()
        {
            var server = await ClubGamesSession.Login();
            var node = ClubGamesSession.Node("Poker settings", "Rake structures");
            Assert.IsType<EditRakeStructureAction>(node.DefaultAction);
            Assert.IsType<CreateRakeStructureAction>(Assert.Single(node.TreeActions));
            Assert.Contains(node.RowActions, action => action is ViewRakeStructureAction);

            var explorer = new ServerExplorer();
            await explorer.OpenNode(server, node);
            var rows = explorer.Rows.Cast<BLRakeStructureListItem>().ToList();
            // Used: a table group names the structure.
            Assert.Equal("Used", rows.Single(row => row.Name == "Standard rake").Status);
            Assert.Equal("Not used", rows.Single(row => row.Name == "Heads-up rake").Status);

            // Active.Selected has three states: true here keeps only used structures, and null
            // below turns the use filter off so that the caption alone decides.
            var filter = (BLRakeStructureFilter)explorer.CurrentFilter;
            filter.Active.Selected = true;
            await explorer.LoadReport();
            Assert.All(explorer.Rows.Cast<BLRakeStructureListItem>(), row => Assert.Equal("Used", row.Status));
            filter.Active.Selected = null;
            // The caption is in capitals yet is expected to match Heads-up rake, so the name
            // filter must ignore case.
            filter.Caption = "HEADS";
            await explorer.LoadReport();
            Assert.Equal("Heads-up rake", ((BLRakeStructureListItem)Assert.Single(explorer.Rows)).Name);

            // Rows[0] is the one row the caption filter leaves; both Edit and View must be enabled
            // for it.
            explorer.SetSelectedObjects(new[] { explorer.Rows[0] });
            var args = new ActionArgs(explorer, false);
            Assert.Equal(ActionState.Normal, ActionManager.Instance.GetAction(typeof(EditRakeStructureAction)).CheckActionState(args));
            Assert.Equal(ActionState.Normal, ActionManager.Instance.GetAction(typeof(ViewRakeStructureAction)).CheckActionState(args));
        }

        [Fact]
        public async Task CreatedStructureCopiesTiersFromAnotherAndIsListed()
        {
            var server = await ClubGamesSession.Login();
            var dialogs = new TestDialogService();
            var viewModel = ViewModel(server, dialogs);
            // Create is awaited before Items or CopyItems are read.
            await viewModel.Create();
            // One default tier for 2 to 10 players, the copy list holds every structure, and this
            // admin may not export.
            Assert.Equal(new LinkedRange(2, 10), Assert.Single(viewModel.RakeStructureItemsViewModel.Items).Range);
            // CopyItems pairs a key with a structure name; CopyItemCommand takes the key, not the
            // name.
            var standard = viewModel.RakeStructureItemsViewModel.CopyItems.Single(item => item.Value == "Standard rake");
            Assert.False(viewModel.RakeStructureItemsViewModel.EnableExport);

            // Declining the replace question keeps the rows; agreeing copies the other's tiers.
            dialogs.Answer = false;
            // With Answer false the replace question is declined and the single default tier
            // stays; the second run, with true, replaces it with the two tiers of Standard rake.
            await Run(viewModel.RakeStructureItemsViewModel.CopyItemCommand, standard.Key);
            Assert.Single(viewModel.RakeStructureItemsViewModel.Items);
            dialogs.Answer = true;
            await Run(viewModel.RakeStructureItemsViewModel.CopyItemCommand, standard.Key);
            Assert.Equal(new[] { 0.05m, 0.04m }, viewModel.RakeStructureItemsViewModel.Items.Select(item => item.Rake));

            // The Guid in N format adds 32 hex digits without hyphens, so repeated runs against
            // the shared server do not clash on the name.
            var name = "Rake " + Guid.NewGuid().ToString("N");
            viewModel.Name = name;
            var result = await Save(viewModel);
            Assert.True(result.IsLoaded);
            var row = result.ChangedObjects.Cast<BLRakeStructureListItem>().Single();
            Assert.Equal(name, row.Name);
            // A new structure is not named by any table group, so it is listed as Not used.
            Assert.Equal("Not used", row.Status);

            // Reading back through a fresh repository checks what the server stored, not what the
            // view model holds: the copied tiers end at 5 and 10 players, with caps of 3 and 4.
            var stored = await new RakeStructureRepository(server).GetRakeStructure(row.Guid);
            Assert.Equal(new[] { 3m, 4m }, stored.Value.Items.Select(item => item.MaxRake));
            Assert.Equal(new int?[] { 5, 10 }, stored.Value.Items.Select(item => item.Range.To));
        }

        [Fact]
        public async Task EditedStructureReplacesItsTiersAndViewIsReadOnly()
        {
            var server = await ClubGamesSession.Login();
            var repository = new RakeStructureRepository(server);
            // The structure is created directly through the repository, so the edit starts from
            // one known tier; its id is taken from the single changed row.
            var created = await repository.CreateRakeStructure(new BLRakeStructure("To edit",
                new[] { new BLRakeSettings(new BLIntRangeFilter(2, 10), 1, 2, 3) }, null));
            var id = created.ChangedObjects.Cast<BLRakeStructureListItem>().Single().Guid;

            var edit = ViewModel(server, new TestDialogService());
            await edit.Edit(id);
            Assert.Equal("To edit", edit.Name);
            var tier = Assert.Single(edit.RakeStructureItemsViewModel.Items);
            // BLRakeSettings takes rake, per-pot and maximum rake in that order, so this tier
            // starts as 1, 2 and 3 and is changed to 2, 4 and 6.
            tier.Rake = 2;
            tier.PerPot = 4;
            tier.MaxRake = 6;
            edit.Name = "Edited";
            Assert.True((await Save(edit)).IsLoaded);

            var view = ViewModel(server, new TestDialogService());
            await view.View(id);
            Assert.True(view.IsReadOnly && view.RakeStructureItemsViewModel.IsReadOnly);
            Assert.Equal("Edited", view.Name);
            Assert.Equal(6, Assert.Single(view.RakeStructureItemsViewModel.Items).MaxRake);
            // View mode loads no copy list.
            Assert.Empty(view.RakeStructureItemsViewModel.CopyItems);

            // The server refuses an update of a structure it does not keep, and a get of one.
            var unknown = new BLRakeStructure("Lost", new[] { new BLRakeSettings(new BLIntRangeFilter(2, 3), 1, 1, 1) }, new BLBaseGUID("no-such-structure"));
            // An id the server does not hold makes both update and get come back with IsLoaded
            // false instead of throwing.
            Assert.False((await repository.UpdateRakeStructure(unknown)).IsLoaded);
            Assert.False((await repository.GetRakeStructure(unknown.Id)).IsLoaded);
        }

        [Fact]
        public async Task SaveRequiresANameAndTiersWhoseCapsReachTheRake()
        {
            var server = await ClubGamesSession.Login();
            var dialogs = new TestDialogService();
            var viewModel = ViewModel(server, dialogs);
            await viewModel.Create();
            // Clearing the default tier first lets the test check the name and the empty tier list
            // one at a time.
            viewModel.RakeStructureItemsViewModel.Items.Clear();
            viewModel.Name = " ";
            // A name of only spaces fails; the next check, with a real name, fails on the empty
            // tier list, and across the two checks exactly one error message reaches the dialog
            // service.
            Assert.False(viewModel.Validate());
            viewModel.Name = "No tiers";
            Assert.False(viewModel.Validate());
            Assert.Single(dialogs.Errors);

            // Rake 2 with per-pot 1 and maximum rake 3 fails; raising per-pot to 2 passes, so the
            // check is met once per-pot reaches the rake.
            viewModel.RakeStructureItemsViewModel.Items.Add(Tier(2, 10, 2, 1, 3));
            Assert.False(viewModel.Validate());
            viewModel.RakeStructureItemsViewModel.Items[0].PerPot = 2;
            Assert.True(viewModel.Validate());

            // The tier rule of the business object: no amount may be zero.
            Assert.Throws<ArgumentException>(() => new BLRakeSettings(new BLIntRangeFilter(2, 10), 1, 0, 1));
            // A structure must also hold at least one tier; its constructor refuses an empty
            // array.
            Assert.Throws<ArgumentException>(() => new BLRakeStructure("Empty", new BLRakeSettings[0], null));
        }

        [Fact]
        public void TiersTravelAsTwoParallelArrays()
        {
            // The two tiers cover 2 to 4 and 5 to 9 players; the transport splits them into a
            // ranges array and a rakes array, where index i of each array belongs to tier i.
            var structure = new BLRakeStructure("Two tiers", new[]
            {
                new BLRakeSettings(new BLIntRangeFilter(2, 4), 0.1m, 1, 2),
                new BLRakeSettings(new BLIntRangeFilter(5, 9), 0.2m, 3, 4)
            }, new BLBaseGUID("rake-1"));
            var transport = RakeStructureTransportConverter.ConvertToTransport(structure);
            Assert.Equal(new int?[] { 2, 5 }, transport.ranges.Select(range => range.from));
            // Per-pot travels in the transport's own form and is read back with
            // TLConverter.GetDecimal, giving 1 and 3.
            Assert.Equal(new[] { 1m, 3m }, transport.rakes.Select(rake => TLConverter.GetDecimal(rake.perPot)));

            // Create pairs the two arrays by index, so the second range goes with the second rake
            // of 0.2, and the id survives the round trip.
            var back = RakeStructureTransportConverter.Create(transport);
            Assert.Equal(new BLIntRangeFilter(5, 9), back.Items[1].Range);
            Assert.Equal(0.2m, back.Items[1].Rake);
            Assert.Equal("rake-1", back.Id.Value);
        }
    }
}
