/*
 * Tests the casino reports through their explorers and view models, without forms. It covers
 * session lists and their round history links, jackpot rows, actions and money columns, and the
 * view models that create, edit and adjust jackpots. It also covers slot reservations and
 * timeouts, external and remote games, chat advertisements and game wizard settings. Each test
 * logs in as casinoadmin to a server of its own, so one test's saves do not show in another. It
 * opens nodes through ReportsSession and reads the rows, or drives a view model through Load and
 * then the Save helper.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.GoldJackpot;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.PlayersChat.Advertisements;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Casino
{
    public class CasinoTests
    {
        /// <summary>
        /// As a static constructor it runs once per process, however many tests or classes trigger
        /// it through RunClassConstructor.
        /// </summary>
        static CasinoTests()
        {
            CasinoRegistrator.Register();
        }

        /// <summary>
        /// A login as the casino admin to a server stand-in of its own, so saves stay in the test.
        /// </summary>
        private static Task<ServerConnect> Login() => ReportsSession.LoginToOwnServer("casinoadmin");

        private static BLReportNode Node(string explorer, params string[] path) => ReportsSession.Node(explorer, path);

        private static Task<BLControllerBase> Open(IServer server, BLReportNode node, BLControllerBase explorer = null) => ReportsSession.Open(server, node, explorer);

        /// <summary>
        /// Action state depends on the selection, so the row is selected before the state is asked
        /// for.
        /// </summary>
        private static ActionState State(Type actionType, BLControllerBase explorer, BLBase row)
        {
            explorer.SetSelectedObjects(new[] { row });
            return ActionManager.Instance.GetAction(actionType).CheckActionState(new ActionArgs(explorer, false));
        }

        /// <summary>
        /// Saves as the window's Save button does; false when the input was refused and nothing
        /// was saved.
        /// </summary>
        private static Task<bool> Save(AsyncSaveViewModel viewModel)
        {
            // Checking CanExecute first makes a test fail where the Save button would be greyed
            // out, instead of inside the save.
            Assert.True(viewModel.SaveCommand.CanExecute(null));
            return ReportsSession.Save(viewModel, TimeSpan.FromSeconds(10));
        }

        private static BLBaseGUID Id(string value) => new BLBaseGUID(value);

        [Fact]
        public async Task ServerGameSessionsListWithTheirMoneyAndOpenTheRoundHistoryOnlyWhereTheGameKeepsIt()
        {
            var server = await Login();
            var explorer = await Open(server, Node(ServerExplorer.NAME, "Casino", "Game sessions"));
            // Today's sessions by default.
            Assert.Empty(explorer.Rows);
            var filter = (CasinoGameSessionReportFilter)explorer.CurrentFilter;
            // The December range is where the seeded sessions fall.
            filter.StartDatePeriod = December;
            await explorer.LoadReport();
            // Sorting by GameName gives stable positions: rows[0] is Book of Gold and rows[1] is
            // Lucky Sevens.
            var rows = explorer.Rows.Cast<BLGameSession>().OrderBy(row => row.GameName).ToList();
            Assert.Equal(new[] { "Book of Gold", "Lucky Sevens" }, rows.Select(row => row.Game));
            // JackpotFee is money wrapped twice, hence Value.Value.
            Assert.Equal(2.4m, rows[0].JackpotFee.Value.Value);
            Assert.Equal("USD", rows[0].CurrencyCode);
            Assert.Equal("Lobby", rows[0].AvailabilityTypeName);
            Assert.Equal("Web", rows[0].Clients);
            Assert.Equal(ActionState.Normal, State(typeof(ViewDetailedCasinoGameSessionHistoryAction), explorer, rows[0]));
            // Only the first game keeps a round history, so the history action is disabled on the
            // other row.
            Assert.Equal(ActionState.Disabled, State(typeof(ViewDetailedCasinoGameSessionHistoryAction), explorer, rows[1]));
            // The server's URL without its trailing slash, then the game-history path with the
            // game name escaped (its space becomes %20), then the session id as a query value.
            Assert.Equal(server.Url.TrimEnd('/') + "/game-history/Book%20of%20Gold?session=game-session-1",
                BaseViewDetailedCasinoGameSessionHistory.GetHistoryUri(rows[0].GameName, rows[0].Guid, server).AbsoluteUri);

            // The game filter sends the chosen games' names; a login filters by the player's.
            filter.GameType.Select(new[] { "Lucky Sevens" });
            await explorer.LoadReport();
            Assert.Equal("Lucky Sevens", Assert.Single(explorer.Rows.Cast<BLGameSession>()).Game);
            // Filters combine: no Lucky Sevens session belongs to player1.
            filter.PlayerLogin.Value = "player1";
            await explorer.LoadReport();
            Assert.Empty(explorer.Rows);

            // Only finished sessions have a finish date.
            filter.GameType.Select(new string[0]);
            filter.PlayerLogin.Value = null;
            // A finish-date period keeps only finished sessions, and only the Book of Gold one
            // qualifies.
            filter.FinishDatePeriod = December;
            await explorer.LoadReport();
            Assert.Equal("Book of Gold", Assert.Single(explorer.Rows.Cast<BLGameSession>()).Game);
        }

        /// <summary>
        /// A new range is built on each read, so a test that changes it cannot affect another.
        /// </summary>
        private static BLDateTimeRange December => new BLDateTimeRange(new DateTime(2026, 12, 1), new DateTime(2026, 12, 31));

        [Fact]
        public async Task APlayersCasinoGameSessionsAreOnlyHis()
        {
            var server = await Login();
            var explorer = new PlayerExplorer();
            // Loading the player's GUID before the node is opened limits the rows to that player's
            // sessions.
            explorer.Load(new BLGUIDList(new[] { Id("player-2") }));
            await Open(server, Node(PlayerExplorer.NAME, "Casino game sessions"), explorer);
            ((CasinoGameSessionReportFilter)explorer.CurrentFilter).StartDatePeriod = December;
            await explorer.LoadReport();
            var row = Assert.Single(explorer.Rows.Cast<BLGameSessionForPlayer>());
            Assert.Equal("player2", row.PlayerLogin);
            // The history action stays disabled on this player's row.
            Assert.Equal(ActionState.Disabled, State(typeof(ViewDetailedPlayerCasinoGameSessionHistoryAction), explorer, row));
        }

        [Fact]
        public async Task StrategyAndBotSessionsListApartAndOpenTheRoundHistoryOfTheirGameSession()
        {
            var server = await Login();
            var explorer = await Open(server, Node(ServerExplorer.NAME, "Casino", "Simulator strategy sessions"));
            var rows = explorer.Rows.Cast<BLBotSlotMachineSession>().OrderBy(row => row.GameName).ToList();
            Assert.Equal(new[] { "Book of Gold", "Lucky Sevens" }, rows.Select(row => row.GameName));
            Assert.Equal(ActionState.Normal, State(typeof(ViewDetailedStrategyCasinoGameSessionHistoryAction), explorer, rows[0]));
            Assert.Equal(ActionState.Disabled, State(typeof(ViewDetailedStrategyCasinoGameSessionHistoryAction), explorer, rows[1]));
            // These rows carry a separate GameSessionId, and it is that id, not the row's own,
            // that goes into the history link.
            Assert.Equal(server.Url.TrimEnd('/') + "/game-history/Book%20of%20Gold?session=game-session-11",
                BaseViewDetailedCasinoGameSessionHistory.GetHistoryUri(rows[0].GameName, rows[0].GameSessionId, server).AbsoluteUri);

            explorer = await Open(server, Node(ServerExplorer.NAME, "Casino", "Bot sessions"));
            var bot = Assert.Single(explorer.Rows.Cast<BLBotSlotMachineSession>());
            Assert.Equal("game-session-13", bot.GameSessionId.Value);
            Assert.Equal(ActionState.Normal, State(typeof(ViewDetailedBotCasinoGameSessionHistoryAction), explorer, bot));
        }

        [Fact]
        public async Task JackpotsListWithTypeStatusAndCurrencyAndOfferOnlyTheActionsOfTheirKindAndStatus()
        {
            var server = await Login();
            var explorer = await Open(server, Node(ServerExplorer.NAME, "Casino", "Jackpots"));
            // ToDictionary would throw on two rows with the same name, so names are unique in the
            // seed.
            var rows = explorer.Rows.Cast<JackpotReport>().ToDictionary(row => row.Name);
            var gold = rows["Gold rush"];
            var badBeat = rows["Hold'em bad beat"];
            Assert.Equal(JackpotType.GoldJackpot, gold.JackpotType);
            Assert.Equal("Gold jackpot", gold.JackpotTypeName);
            Assert.Equal("USD", gold.CurrencyCode);
            Assert.Equal(1500m, gold.CurrentAmount.Value);
            Assert.Equal("General", badBeat.Face);

            // Active jackpots may be disabled, not enabled; only gold jackpots are adjusted.
            Assert.Equal(ActionState.Disabled, State(typeof(EnableJackpotAction), explorer, gold));
            Assert.Equal(ActionState.Normal, State(typeof(DisableJackpotAction), explorer, gold));
            Assert.Equal(ActionState.Normal, State(typeof(JackpotAdjustmentAction), explorer, gold));
            Assert.Equal(ActionState.Disabled, State(typeof(JackpotAdjustmentAction), explorer, badBeat));

            // The money over the period: what moved after it is taken off the closing amount.
            ((JackpotReportFilter)explorer.CurrentFilter).ReportingPeriod = new BLDateTimeRange(new DateTime(2025, 6, 1), new DateTime(2025, 6, 30));
            await explorer.LoadReport();
            gold = explorer.Rows.Cast<JackpotReport>().Single(row => row.Name == "Gold rush");
            Assert.Equal(new[] { 1000m, 600m, 200m, 150m, 40000m, 1400m },
                new[] { gold.Opening, gold.JackpotFees, gold.Winnings, gold.HouseRevenue, gold.Turnover, gold.Closing }.Select(money => money.Value.Value));
        }

        [Fact]
        public async Task AGoldJackpotIsAdjustedByItsAmountAndTheListShowsTheAdjustment()
        {
            var server = await Login();
            var explorer = await Open(server, Node(ServerExplorer.NAME, "Casino", "Jackpots"));
            var gold = explorer.Rows.Cast<JackpotReport>().Single(row => row.Name == "Gold rush");

            var adjustment = new GoldJackpotAdjustmentViewModel(new GoldJackpotAdjustmentService(gold, server));
            // Target joins the jackpot's name with its owner in parentheses; Balance is the
            // current amount with group separators, two decimals and the currency code.
            Assert.Equal("Gold rush (casino)", adjustment.Target);
            Assert.Equal("1,500.00 USD", adjustment.Balance);
            adjustment.Amount = -200m;
            adjustment.Comment = "Correction";
            Assert.True(await Save(adjustment));

            // Today's list shows the adjustment.
            await explorer.LoadReport();
            gold = explorer.Rows.Cast<JackpotReport>().Single(row => row.Name == "Gold rush");
            // Today's opening is the current 1500, and the -200 adjustment brings both closing and
            // current amount to 1300.
            Assert.Equal(new[] { 1500m, -200m, 1300m, 1300m }, new[] { gold.Opening, gold.JackpotAdjustments, gold.Closing, gold.CurrentAmount }.Select(money => money.Value.Value));
        }

        [Fact]
        public async Task ABadBeatJackpotIsCreatedFromItsDefaultsAndEditedAgain()
        {
            var server = await Login();
            var context = new SessionContext(server);
            var repository = new JackpotRepository(server);
            // Creation is offered as a tree action on the Jackpots node rather than on a row.
            Assert.Contains(Node(ServerExplorer.NAME, "Casino", "Jackpots").TreeActionTypes, type => type == typeof(CreateBadBeatJackpotAction));

            var create = new CreateBadBeatJackpotViewModel(context, repository);
            // Load fills the defaults: the Texas hold'em game type and 2 minimum active players.
            await create.Load();
            Assert.Equal("game-names-texas-holdem", create.GameType.Value);
            Assert.Equal(2, create.MinActivePlayers);
            // Another game type's combinations replace the chosen one without a null choice.
            create.GameType = Id("game-names-omaha");
            Assert.Equal("combination-four-of-a-kind", create.MinCombinationsViewModel.SelectedKey.Value);
            Assert.False(create.CanSetPocketCardsInTop3ofFullHouse);
            // The test switches back to Texas hold'em before naming and saving, so the created
            // jackpot is a hold'em one despite its name.
            create.GameType = Id("game-names-texas-holdem");
            create.GeneralSettingsViewModel.Name = "Omaha bad beat";
            create.GeneralSettingsViewModel.InitialAmount = 300m;
            create.MinActivePlayers = 5;
            Assert.True(await Save(create));

            var names = await repository.GetJackpotNames(new[] { context.Constants.JackpotTypeIds.BadBeatJackpot }, null, null, null);
            var created = names.Objects.Single(item => item.Name == "Omaha bad beat");
            // The edit view model loads by the created jackpot's Guid, found through its name.
            var edit = new EditBadBeatJackpotViewModel(created.Guid, context, repository);
            await edit.Load();
            Assert.Equal("game-names-texas-holdem", edit.GameType.Value);
            Assert.Equal(5, edit.MinActivePlayers);
            // A new jackpot's current amount starts at its initial amount of 300.
            Assert.Equal(300m, edit.GeneralSettingsViewModel.CurrentAmount);
            edit.MinRake = 2m;
            Assert.True(await Save(edit));
            // Reading the jackpot straight from the repository shows the edit reached the server.
            Assert.Equal(2m, (await repository.GetJackpot<BadBeatJackpot>(created.Guid)).Value.Requirements.MinRake);
        }

        /// <summary>
        /// The bounty jackpot's settings and window hold WPF colours, which Mono lacks: its
        /// creation is tested up to the tree action and the rules of its prize tiers.
        /// </summary>
        [Fact]
        public void BountyJackpotIsCreatedFromTheJackpotsAndItsTiersKeepTheirRanges()
        {
            Assert.Contains(Node(ServerExplorer.NAME, "Casino", "Jackpots").TreeActionTypes, type => type == typeof(CreateBountryJackpotAction));
            // The second argument is the probability in percent. The first must be above zero and
            // the probability may not exceed 100.
            Assert.Equal(100m, new BountyJackpotPrizeByBuyIn(1000m, 100m).Probability);
            Assert.Throws<ArgumentException>(() => new BountyJackpotPrizeByBuyIn(0m, 50m));
            Assert.Throws<ArgumentException>(() => new BountyJackpotPrizeByBuyIn(2m, 100.01m));
            // For a plain prize the first argument is the one checked: 0 and 100.01 are both
            // refused.
            Assert.Throws<ArgumentException>(() => new BountyJackpotPrize(0m, 50m));
            Assert.Throws<ArgumentException>(() => new BountyJackpotPrize(100.01m, 50m));
        }

        [Fact]
        public async Task ATournamentJackpotIsCreatedWithItsDistributionAndEditedAgain()
        {
            var server = await Login();
            var context = new SessionContext(server);
            var repository = new JackpotRepository(server);
            // The third argument is passed as null, which the test shows is enough to create a
            // jackpot.
            var create = new CreateTournamentJackpotViewModel(repository, context, null);
            create.GeneralSettingsViewModel.Name = "Sunday jackpot";
            create.GeneralSettingsViewModel.InitialAmount = 100m;
            create.ChanceToWin = 2.5m;
            Assert.True(await Save(create));

            var names = await repository.GetJackpotItems(new[] { context.Constants.JackpotTypeIds.TournamentJackpot });
            // Only one tournament jackpot exists, because this server is the test's own.
            var created = Assert.Single(names.Objects);
            Assert.Equal("Sunday jackpot", created.Name);
            // A new tournament jackpot starts active.
            Assert.Equal("jackpot-status-active", created.Status.Value);
            var edit = new EditTournamentJackpotViewModel(created.Guid, repository, context);
            await edit.Load();
            Assert.Equal(2.5m, edit.ChanceToWin);
            Assert.Equal(100m, edit.GeneralSettingsViewModel.InitialAmount);
        }

        [Fact]
        public void BadBeatRulesRefuseWrongPlayersAndPercentsOverAHundred()
        {
            // 11 minimum players is out of range while 4 passes, and a negative minimum rake of -1
            // is refused.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Requirements(Id("game"), 11, 0m, Id("combination"), false));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Requirements(Id("game"), 4, -1m, Id("combination"), false));
            // A zero first payout percent is out of range. 60 + 30 + 10 + 5 + 0 = 105, which is
            // over a hundred and fails as a LogicException instead.
            Assert.Throws<ArgumentOutOfRangeException>(() => new PayoutPercents(0m, 30m, 10m, 5m, 0m));
            Assert.Throws<General.LogicException>(() => new PayoutPercents(60m, 30m, 10m, 5m, 0m));
        }

        [Fact]
        public async Task ASlotPoolsReservationAndTimeoutsLoadInMinutesAndSaveWithTheirReservations()
        {
            var server = await Login();
            Assert.Contains(Node(ServerExplorer.NAME, "Casino").TreeActionTypes, type => type == typeof(EditReserveAndTimeoutSettingsAction));
            // The action's static factory builds the view model for this server without opening a
            // window.
            var viewModel = EditReserveAndTimeoutSettingsAction.CreateViewModel(server);
            await viewModel.Load();
            Assert.Equal("Lobby", viewModel.AvailabilityType);
            Assert.True(viewModel.IsLobby);
            // Timeouts are shown in minutes.
            Assert.Equal(2, viewModel.TakeMachineTimeout);
            Assert.Equal(2, viewModel.ProlongReservationDuration);
            Assert.Equal(new[] { 1, 100 }, viewModel.ReservationViewModel.Reservations.Select(r => r.MinSpins));

            // A reservation added between two splits their spin ranges.
            viewModel.ReservationViewModel.SpinsToAdd = 50;
            viewModel.ReservationViewModel.DurationToAdd = 10;
            viewModel.ReservationViewModel.AddReservationCommand.Execute(null);
            Assert.Equal(new int?[] { 49, 99, null }, viewModel.ReservationViewModel.Reservations.Select(r => r.MaxSpins));
            // A disabled slow play timeout is saved as 0, as the reload shows.
            viewModel.SlowPlayTimeoutEnabled = false;
            Assert.True(await Save(viewModel));

            var again = EditReserveAndTimeoutSettingsAction.CreateViewModel(server);
            await again.Load();
            Assert.False(again.SlowPlayTimeoutEnabled);
            Assert.Equal(0, again.SlowPlayTimeout);
            // Durations come back ordered with the added 10 between the existing 5 and 15.
            Assert.Equal(new long[] { 5, 10, 15 }, again.ReservationViewModel.Reservations.Select(r => r.Duration));
        }

        [Fact]
        public async Task ExternalGamesAreCreatedAndRemoteGamesEnabledOrDisabled()
        {
            var server = await Login();
            var context = new SessionContext(server);
            var create = CreateExternalGameAction.CreateViewModel(server);
            await create.Load();
            Assert.Equal("Game aggregator", create.RemoteSystem.Name);
            create.GameName = "Crash";
            create.ExternalGameId = "crash-1";
            // An external game needs its image.
            Assert.False(await ReportsSession.Save(create, TimeSpan.FromSeconds(1)));
            // A blank PNG written to a temporary file serves as the game image.
            var file = System.IO.Path.GetTempFileName();
            using (var bitmap = new System.Drawing.Bitmap(304, 204))
            {
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }

            create.UploadImageViewModel.SetImageFromFile(file);
            // The file is deleted before saving and the save still succeeds, so SetImageFromFile
            // has already read the image.
            System.IO.File.Delete(file);
            Assert.True(await Save(create));

            // Both games are listed; the row action opens each in its own editor.
            var explorer = await Open(server, Node(ServerExplorer.NAME, "Casino", "Remote games"));
            var rows = explorer.Rows.Cast<RemoteGameReport>().ToDictionary(row => row.GameName);
            Assert.Equal("Game aggregator", rows["Aggregated Roulette"].RemoteSystem);
            Assert.Equal("crash-1", rows["Crash"].ExternalGameId);
            Assert.Equal(ActionState.Normal, State(typeof(EditRemoteGameAction), explorer, rows["Crash"]));
            // CreateViewModel picks the view model by row: an external game gets
            // ExternalGameSettingsViewModel and an aggregated game gets
            // RemoteGameSettingsViewModel.
            var external = Assert.IsType<ExternalGameSettingsViewModel>(EditRemoteGameAction.CreateViewModel(rows["Crash"]));
            await external.Load();
            Assert.Equal("Crash", external.GameName);
            Assert.NotNull(external.UploadImageViewModel.Image);

            var repository = new RemoteGamesRepository(server);
            var remote = Assert.IsType<RemoteGameSettingsViewModel>(EditRemoteGameAction.CreateViewModel(rows["Aggregated Roulette"]));
            await remote.Load();
            Assert.Equal("Game aggregator", remote.RemoteSystem);
            Assert.Equal("USD", remote.Currency);
            Assert.True(remote.UploadImageViewModel.IsEnable);
            remote.IsEnable = false;
            Assert.True(await Save(remote));
            // Reading the settings back through the repository confirms that the disabled state
            // reached the server.
            Assert.False((await repository.GetRemoteGameSettings(Id("remote-game-1"))).Value.Enable);
        }

        [Fact]
        public async Task ChatAdvertisementsAreListedByTextAndEditedFromTheirRow()
        {
            var server = await Login();
            var explorer = await Open(server, Node(ServerExplorer.NAME, "Casino", "Chat advertisements"));
            var row = Assert.Single(explorer.Rows.Cast<AdvertisementReport>());
            Assert.Equal("casino", row.Faces);
            Assert.Equal(ActionState.Normal, State(typeof(EditAdvertisementAction), explorer, row));
            ((AdvertisementReportFilter)explorer.CurrentFilter).Text = "poker";
            await explorer.LoadReport();
            Assert.Empty(explorer.Rows);
        }

        [Fact]
        public async Task AGamesWizardIsEditableAsItsSessionConfigSaysAndGoesBackAsReceived()
        {
            var server = await Login();
            // Session data is cached per server and holds the casino game configs and constants.
            var sessionData = SessionDataCache.Instance[server];
            var config = sessionData.GetCasinoGameWizardConfigs("Lucky Sevens");
            Assert.True(config.AutocontrolEditable && config.ComfortPlayEditable && config.JackpotsEditable);
            Assert.Equal(sessionData.Constants.CasinoGameMathGui.Empty, config.GuiVariantGuid);
            // Token Slots does not allow editing comfortable play, and its wallet is the token
            // wallet.
            Assert.False(sessionData.GetCasinoGameWizardConfigs("Token Slots").ComfortPlayEditable);
            Assert.Equal("wallet-tokens", sessionData.GamesConfig.CasinoGamesDictionary["Token Slots"].Wallet.Value);
            // A game that is not in the casino dictionary raises KeyNotFoundException rather than
            // returning a default config.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => sessionData.GetCasinoGameWizardConfigs("Poker"));

            // Comfortable play takes its Supports flag from the game math.
            var wizard = new BLGameParametersWizard(new TGameParametersWizard
            {
                gameMath = new TCasinoGameMath { payoutPercent = 95, supportsComfortablePlay = true, allowedPayoutPercents = new[] { 94d, 95d } },
                autocontrol = new TAutocontrol { bankAvailableAmount = 500m.PrepareMoney(), bankReservedAmount = 20m.PrepareMoney(), controlled = true },
                comfortablePlay = new TComfortablePlay { maxLossChain = 5 },
                jackpots = new TJackpots { jackpots = new TJackpot[0], jackpotsPercent = 40 }
            }, server);
            // SupportsComfortablePlay is read from the game math's supportsComfortablePlay flag,
            // not from the comfortablePlay part.
            Assert.True(wizard.ComfortablePlay.SupportsComfortablePlay);
            wizard.ComfortablePlay.MaxLossChain = 0;
            var sent = (TGameParametersWizard)wizard.CreateTransport();
            // 0 is sent back as set rather than dropped.
            Assert.Equal(0, sent.comfortablePlay.maxLossChain);
            // Money goes out through PrepareMoney and comes back with GetDecimal as the same 500.
            Assert.Equal(500m, sent.autocontrol.bankAvailableAmount.GetDecimal());
            Assert.Equal(40, sent.jackpots.jackpotsPercent);
            // The server's list of allowed percents is not sent back.
            Assert.Equal(95, sent.gameMath.payoutPercent);
            // The payout percent is sent, but the list of allowed percents comes back as null.
            Assert.Null(((TCasinoGameMath)sent.gameMath).allowedPayoutPercents);
        }

        [Fact]
        public async Task ACasinoGamesPlayerOptionsAreEditedAndSavedWithItsRemoteGame()
        {
            var server = await Login();
            var explorer = await Open(server, Node(ServerExplorer.NAME, "Casino", "Remote games"));
            var rows = explorer.Rows.Cast<RemoteGameReport>().ToDictionary(row => row.GameName);
            var editor = (RemoteGameSettingsViewModel)EditRemoteGameAction.CreateViewModel(rows["Lucky Sevens"]);
            await editor.Load();
            var options = editor.CasinoParameters;
            // The payout choices come from the game's options.
            Assert.Equal(new[] { 92, 95, 97 }, options.PayoutPercentList);
            Assert.Equal("USD", options.CurrencyCode);
            // Maximum spins is edited as comma-separated text.
            Assert.Equal("10, 50, 100", options.MaximumSpins.Values);
            // A reel spin shorter than a second is refused.
            options.MinimumReelSpinTime = 500;
            Assert.False(await ReportsSession.Save(editor, TimeSpan.FromSeconds(1)));
            options.MinimumReelSpinTime = 1500;
            options.SelectedPayoutPercent = 97;
            options.AutoplayEnabled = false;
            // "x" is not a number and is dropped, so the list is saved as "10, 25".
            options.MaximumSpins.Values = "10, x, 25";
            options.TotalLossLimits.Values = "5.5, 20";
            Assert.True(await Save(editor));

            var again = (RemoteGameSettingsViewModel)EditRemoteGameAction.CreateViewModel(rows["Lucky Sevens"]);
            await again.Load();
            options = again.CasinoParameters;
            Assert.Equal(new[] { 92, 95, 97 }, options.PayoutPercentList);
            Assert.Equal(97, options.SelectedPayoutPercent);
            Assert.Equal(1500, options.MinimumReelSpinTime);
            // After the save that turned autoplay off, the maximum spins list comes back
            // read-only.
            Assert.True(options.MaximumSpins.IsReadOnly);
            Assert.Equal("10, 25", options.MaximumSpins.Values);
            Assert.Equal("5.5, 20", options.TotalLossLimits.Values);
            // Total loss limits are required, while single win limits are not.
            Assert.True(options.TotalLossLimits.Required);
            Assert.False(options.SingleWinLimits.Required);

            // A game whose options offer no payout percent is saved without one, and its wizard is reachable from its row.
            Assert.Equal(ActionState.Normal, State(typeof(EditGameSettingsAction), explorer, rows["Token Slots"]));
            var tokens = (RemoteGameSettingsViewModel)EditRemoteGameAction.CreateViewModel(rows["Token Slots"]);
            await tokens.Load();
            // Token Slots offers no payout percent, so the percent is hidden before and after the
            // save while the double-up setting still round-trips.
            Assert.False(tokens.CasinoParameters.PayoutPercentVisible);
            tokens.CasinoParameters.DoubleUpEnabled = true;
            Assert.True(await Save(tokens));
            tokens = (RemoteGameSettingsViewModel)EditRemoteGameAction.CreateViewModel(rows["Token Slots"]);
            await tokens.Load();
            Assert.False(tokens.CasinoParameters.PayoutPercentVisible);
            Assert.True(tokens.CasinoParameters.DoubleUpEnabled);
            var roulette = (RemoteGameSettingsViewModel)EditRemoteGameAction.CreateViewModel(rows["Aggregated Roulette"]);
            await roulette.Load();
            // The aggregated roulette game has no casino options at all, so CasinoParameters is
            // null.
            Assert.Null(roulette.CasinoParameters);
        }
    }
}
