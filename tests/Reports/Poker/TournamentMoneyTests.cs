/*
 * Tests tournament money adjustments in the Poker area from end to end. Each adjustment is saved
 * through a view model that the adjustment logic builds, then read back through the server or
 * player explorer, or straight through ReportLoader with a filter. PokerSession's static
 * constructor binds its URL to one GameServer before the first login, so every test here shares
 * that server's stored adjustments. For that reason each test tags its saves with its own comment
 * and reads back only the rows carrying it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Ajustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters.Initiator;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Cashier.TMAdjustment;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Items;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Poker
{
    /// <summary>
    /// The Poker area's registration, done once, and a login to a server stand-in of its own.
    /// </summary>
    internal static class PokerSession
    {
        /// <summary>
        /// Key under which the static constructor registers the channel and at which Login
        /// connects.
        /// </summary>
        public const string Url = "http://poker.test/";

        /// <summary>
        /// Runs once per process, the first time the class is touched (normally by Login), so the
        /// channel exists and the Poker nodes are registered before any test connects or looks
        /// nodes up.
        /// </summary>
        static PokerSession()
        {
            ServerManager.Instance.SetChannel(Url, new GameServer());
            PokerRegistrator.Register();
        }

        public static Task<ServerConnect> Login() => ReportsSession.LoginAt(Url);

        /// <summary>
        /// A login to the server that runs satellites (the tournament money feature).
        /// </summary>
        public static async Task<ServerConnect> LoginWithSatellites()
        {
            var server = await Login();
            // Enables the SATELLITES feature for this one connection, with a config item that
            // carries no value. The other tests use plain Login and skip this.
            FeatureManager.Instance.AddFeature(FeatureKeys.SATELLITES, new BLFeatureConfigItem(FeatureKeys.SATELLITES.ToString(), null), server);
            return server;
        }

        /// <summary>
        /// Builds a BLPlayer by converting a transport TPlayer that has only its guid, account and
        /// shortId set, tied to the given server.
        /// </summary>
        public static BLPlayer Player(IServer server, string guid, string account, int shortId) =>
            TLConverter.GetPlayer(new TPlayer { guid = new TGuid { value = guid }, account = account, shortId = shortId }, server);
    }

    /// <summary>
    /// The adjustment logic without its window: the test fills the view model as the window does.
    /// </summary>
    internal class TestTournamentMoneyAdjustmentLogic : TournamentMoneyAdjustmentActionLogic
    {
        public TestTournamentMoneyAdjustmentLogic(IReadOnlyList<BLPlayer> players, IServer server) : base(players, server)
        {
        }

        /// <summary>
        /// Calls CreateViewModel on every read, so each test reads it once and keeps the result.
        /// </summary>
        public BaseAdjustmentViewModel ViewModel => CreateViewModel();
    }

    public class TournamentMoneyTests
    {
        /// <summary>
        /// Subscribes to Saved before running SaveCommand so that a Saved raised during Execute is
        /// not missed. TrySetResult ignores any later raise. The task completes only when Saved
        /// fires, with the flag it carries.
        /// </summary>
        private static Task<bool> Save(BaseAdjustmentViewModel viewModel, decimal amount, string comment)
        {
            var saved = new TaskCompletionSource<bool>();
            viewModel.Saved += ok => saved.TrySetResult(ok);
            viewModel.Amount = amount;
            viewModel.Comment = comment;
            viewModel.SaveCommand.Execute(null);
            return saved.Task;
        }

        /// <summary>
        /// Cast throws if any row is not a BLTournamentMoneyAdjustment. The comment filter drops
        /// rows that other tests saved on the shared server.
        /// </summary>
        private static IReadOnlyList<BLTournamentMoneyAdjustment> Rows(BLControllerBase explorer, string comment) =>
            explorer.Rows.Cast<BLTournamentMoneyAdjustment>().Where(row => row.Comment == comment).ToList();

        [Fact]
        public async Task MassAdjustmentInTheChosenWalletIsListedPerPlayerWithItsInitiatorInTheServerExplorerReport()
        {
            var server = await PokerSession.LoginWithSatellites();
            var players = new[] { PokerSession.Player(server, "player-poker-1", "pokerfan", 5101), PokerSession.Player(server, "player-poker-2", "tmgrinder", 5102) };
            var viewModel = (PlayerTournamentMoneyAdjustmentViewModel)new TestTournamentMoneyAdjustmentLogic(players, server).ViewModel;
            // The target shows the players' accounts joined with ", " in the order they were
            // passed.
            Assert.Equal("pokerfan, tmgrinder", viewModel.Target);
            viewModel.Wallet = new BLBaseGUID("wallet-eur");
            // One save with two players is expected to produce one row per player, checked below.
            Assert.True(await Save(viewModel, 25m, "mass refund"));

            // The node sits under the Poker folder in the server explorer tree. Single throws if
            // the folder or its TM adjustments child is missing or appears twice.
            var node = ReportNodesManager.Instance.GetNodes(ServerExplorer.NAME).Single(n => n.Caption == PokerRegistrator.FOLDER).Children.Single(n => n.Caption == PokerRegistrator.TM_ADJUSTMENTS);
            var explorer = new ServerExplorer();
            await explorer.OpenNode(server, node);
            var rows = Rows(explorer, "mass refund");
            Assert.Equal(new[] { "pokerfan", "tmgrinder" }, rows.Select(row => row.Player.ToString()).OrderBy(name => name));
            Assert.All(rows, row => Assert.Equal("Deposit", row.Type.ToString()));
            // Unlike the player names, these faces and the ShortId below are not sorted, so they
            // rely on the order in which the server returns the rows.
            Assert.Equal(new[] { "demo", "casino" }, rows.Select(row => row.Face));
            Assert.Equal(5101, rows.First().ShortId.Value);
            Assert.All(rows, row => Assert.Equal(("admin", new BLBaseGUID("wallet-eur")), (row.Initiator, row.Amount.WalletId)));

            // The filter is changed in place, and each LoadReport reloads with it. Initiator
            // "admin" keeps both rows, while "siteadmin" matches neither.
            var filter = (BLTournamentMoneyAdjustmentFilter)explorer.CurrentFilter;
            filter.InitiatorFilters = new InitiatorFilters(new[] { new InitiatorFilter(InitiatorType.Admin, "admin") });
            await explorer.LoadReport();
            Assert.Equal(2, Rows(explorer, "mass refund").Count);
            filter.InitiatorFilters = new InitiatorFilters(new[] { new InitiatorFilter(InitiatorType.Admin, "siteadmin") });
            await explorer.LoadReport();
            Assert.Empty(Rows(explorer, "mass refund"));
        }

        [Fact]
        public async Task OnePlayersReportListsOnlyThatPlayerAndANegativeAmountIsAWithdrawal()
        {
            var server = await PokerSession.LoginWithSatellites();
            var player = PokerSession.Player(server, "player-poker-2", "tmgrinder", 5102);
            Assert.True(await Save(new TestTournamentMoneyAdjustmentLogic(new[] { player }, server).ViewModel, -10m, "one player"));
            // A second player's save under the same comment proves that the player report leaves
            // out other players' rows.
            Assert.True(await Save(new TestTournamentMoneyAdjustmentLogic(new[] { PokerSession.Player(server, "player-poker-1", "pokerfan", 5101) }, server).ViewModel, 5m, "one player"));

            var explorer = new PlayerExplorer();
            // The explorer is loaded with the player's guid before the node is opened, which fixes
            // the report to that player.
            explorer.Load(new BLGUIDList(new[] { player.Guid }));
            await explorer.OpenNode(server, ReportNodesManager.Instance.GetNodes(PlayerExplorer.NAME).Single(n => n.Caption == PokerRegistrator.TM_ADJUSTMENTS));
            // The report is fixed to the player: its panel offers no player field.
            Assert.DoesNotContain(explorer.FilterLayout.Items.OfType<GroupLayoutItemViewModel>().Single().Items, field => field.Caption == "Player");
            var row = (BLPlayerTournamentMoneyAdjustment)Assert.Single(explorer.Rows, r => ((BLTournamentMoneyAdjustment)r).Comment == "one player");
            Assert.Equal("Withdrawal", row.Type.ToString());
            // An amount of -10 is stored as negative and typed Withdrawal.
            Assert.Equal(-10m, row.Amount.Value);
        }

        [Fact]
        public async Task ZeroAmountOrBlankCommentIsNotSentAndAnUnknownPlayerIsRefused()
        {
            var server = await PokerSession.Login();
            // Plain Login without satellites. The amount is left as the view model creates it, and
            // the comment is set to whitespace only.
            var viewModel = new TestTournamentMoneyAdjustmentLogic(new[] { PokerSession.Player(server, "player-poker-1", "pokerfan", 5101) }, server).ViewModel;
            viewModel.Comment = "  ";
            Assert.False(viewModel.Validate());
            Assert.True(viewModel.HasErrors);

            // The refusal itself: the view model would show it in a message box.
            var unknown = new PlayerTournamentMoneyAdjustmentService(new[] { PokerSession.Player(server, "player-nobody", "nobody", 1) }, server);
            // Calls the service directly, bypassing the view model. The refusal comes back as an
            // unloaded result holding exactly one logic error.
            var result = await unknown.Adjust(new Money(3m, new BLBaseGUID("wallet-usd")), "unknown player");
            Assert.False(result.IsLoaded);
            Assert.Equal("PLAYER_NOT_FOUND", Assert.Single(result.LogicErrors).Code);
            var filter = ReportsSession.CreateFilter<BLTournamentMoneyAdjustmentFilter>(server);
            // An unfiltered load confirms that nothing was stored for the refused adjustment.
            Assert.DoesNotContain(await ReportLoader.Load(server, typeof(BLTournamentMoneyAdjustment), filter), r => ((BLTournamentMoneyAdjustment)r).Comment == "unknown player");
        }

        [Fact]
        public async Task FilterNarrowsByChangeTypeAndAmount()
        {
            var server = await PokerSession.Login();
            var players = new[] { PokerSession.Player(server, "player-poker-1", "pokerfan", 5101) };
            Assert.True(await Save(new TestTournamentMoneyAdjustmentLogic(players, server).ViewModel, 40m, "filtered"));
            Assert.True(await Save(new TestTournamentMoneyAdjustmentLogic(players, server).ViewModel, -7m, "filtered"));

            var filter = ReportsSession.CreateFilter<BLTournamentMoneyAdjustmentFilter>(server);
            // Selects only the withdrawal change type, so of the 40 and -7 saves only -7 remains.
            filter.Type.Select(new object[] { new BLBaseGUID("tournament-money-change-type-withdrawal") });
            var rows = (await ReportLoader.Load(server, typeof(BLTournamentMoneyAdjustment), filter)).Cast<BLTournamentMoneyAdjustment>().Where(r => r.Comment == "filtered");
            Assert.Equal(-7m, Assert.Single(rows).Amount.Value);

            // A fresh filter, so the type selection above does not carry over.
            filter = ReportsSession.CreateFilter<BLTournamentMoneyAdjustmentFilter>(server);
            // Lower bound 30 with no upper bound: 40 passes and -7 falls below the bound.
            filter.Amount = new BLDecimalRange(30m, null);
            rows = (await ReportLoader.Load(server, typeof(BLTournamentMoneyAdjustment), filter)).Cast<BLTournamentMoneyAdjustment>().Where(r => r.Comment == "filtered");
            Assert.Equal(40m, Assert.Single(rows).Amount.Value);
        }
    }
}
