using System;
using System.Linq;
using System.Threading.Tasks;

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
            Assert.True(viewModel.SaveCommand.CanExecute(null));
            return ReportsSession.Save(viewModel, TimeSpan.FromSeconds(10));
        }

        private static BLBaseGUID Id(string value) => new BLBaseGUID(value);

        [Fact]
        public async Task ServerGameSessionsListWithTheirMoneyAndOpenTheRoundHistoryOnlyWhereTheGameKeepsIt()
        {
            var server = await Login();
            var explorer = await Open(server, Node(ServerExplorer.NAME, "Casino", "Game sessions"));
            var rows = explorer.Rows.Cast<BLGameSession>().OrderBy(row => row.GameName).ToList();
            Assert.Equal(new[] { "Book of Gold", "Lucky Sevens" }, rows.Select(row => row.Game));
            Assert.Equal(2.4m, rows[0].JackpotFee.Value.Value);
            Assert.Equal("USD", rows[0].CurrencyCode);
            Assert.Equal("Lobby", rows[0].AvailabilityTypeName);
            Assert.Equal("Web", rows[0].Clients);
            Assert.Equal(ActionState.Normal, State(typeof(ViewDetailedCasinoGameSessionHistoryAction), explorer, rows[0]));
            Assert.Equal(ActionState.Disabled, State(typeof(ViewDetailedCasinoGameSessionHistoryAction), explorer, rows[1]));
            Assert.Equal(server.Url.TrimEnd('/') + "/game-history/Book%20of%20Gold?session=game-session-1",
                BaseViewDetailedCasinoGameSessionHistory.GetHistoryUri(rows[0].GameName, rows[0].Guid, server).AbsoluteUri);

            // The game filter sends the chosen games' names.
            var filter = (CasinoGameSessionReportFilter)explorer.CurrentFilter;
            filter.GameType.Select(new[] { "Lucky Sevens" });
            await explorer.LoadReport();
            Assert.Equal("Lucky Sevens", Assert.Single(explorer.Rows.Cast<BLGameSession>()).Game);
        }

        [Fact]
        public async Task APlayersCasinoGameSessionsAreOnlyHis()
        {
            var server = await Login();
            var explorer = new PlayerExplorer();
            explorer.Load(new BLGUIDList(new[] { Id("player-2") }));
            await Open(server, Node(PlayerExplorer.NAME, "Casino game sessions"), explorer);
            var row = Assert.Single(explorer.Rows.Cast<BLGameSessionForPlayer>());
            Assert.Equal("player2", row.PlayerLogin);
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
        }

        [Fact]
        public async Task DisablingAJackpotInUseIsRefusedWithItsUsesAndAnUnusedOneIsDisabledAndEnabledAgain()
        {
            var server = await Login();
            var explorer = await Open(server, Node(ServerExplorer.NAME, "Casino", "Jackpots"));
            var rows = explorer.Rows.Cast<JackpotReport>().ToDictionary(row => row.Name);

            var refused = await Call(MethodIdCM.SET_JACKPOT_STATUS, server, new object[] { rows["Hold'em bad beat"].Guid, false });
            var error = Assert.Single(refused.LogicErrors);
            Assert.Equal("CANNOT_DISABLE_JACKPOT", error.Code);
            Assert.Equal(2L, error.GetParameter<long>("activeTableGroups"));

            var gold = rows["Gold rush"];
            var disabled = await Call(MethodIdCM.SET_JACKPOT_STATUS, server, new object[] { gold.Guid, false });
            gold.UpdateProperties((TIdentifiableTransportObject)disabled.ChangedObjects.Cast<ChangedPropertyContainer>().Single().Data);
            Assert.Equal("jackpot-status-disabled", ((BLBaseGUID)gold.Status.Selected).Value);
            Assert.Equal(ActionState.Normal, State(typeof(EnableJackpotAction), explorer, gold));
            Assert.Equal(ActionState.Disabled, State(typeof(JackpotAdjustmentAction), explorer, gold));
            Assert.True((await Call(MethodIdCM.SET_JACKPOT_STATUS, server, new object[] { gold.Guid, true })).IsLoaded);
        }

        private static Task<AsyncCallEventArgs> Call(MethodId method, IServer server, object[] args)
        {
            var done = new TaskCompletionSource<AsyncCallEventArgs>();
            SimplifiedServiceCall.AsyncCall(method, server, args, typeof(JackpotReport), (sender, e) => done.TrySetResult(e));
            return done.Task;
        }

        [Fact]
        public async Task AGoldJackpotIsAdjustedByItsAmountAndItsSettingsEdited()
        {
            var server = await Login();
            var explorer = await Open(server, Node(ServerExplorer.NAME, "Casino", "Jackpots"));
            var gold = explorer.Rows.Cast<JackpotReport>().Single(row => row.Name == "Gold rush");

            var adjustment = new GoldJackpotAdjustmentViewModel(new GoldJackpotAdjustmentService(gold, server));
            Assert.Equal("Gold rush (casino)", adjustment.Target);
            Assert.Equal("1,500.00 USD", adjustment.Balance);
            adjustment.Amount = -200m;
            adjustment.Comment = "Correction";
            Assert.True(await Save(adjustment));

            var repository = new JackpotRepository(server);
            var jackpot = (await repository.GetJackpot<BLGoldJackpot>(gold.Guid)).Value;
            Assert.Equal(1300m, jackpot.CurrentJackpotAmount.Value);
            Assert.Null(jackpot.PendingSettings);
            jackpot.JackpotSettings.Percent = 2.5;
            jackpot.JackpotSettings.TargetAmount = new Money(6000m, jackpot.CurrentJackpotAmount.WalletId);
            var saved = await repository.SetJackpot(jackpot);
            Assert.Equal(1300m, saved.Value.CurrentAmount);

            var again = (await repository.GetJackpot<BLGoldJackpot>(gold.Guid)).Value;
            Assert.Equal(2.5, again.JackpotSettings.Percent);
            Assert.Equal(6000m, again.JackpotSettings.TargetAmount.Value);
        }

        [Fact]
        public async Task ABadBeatJackpotIsCreatedFromItsDefaultsAndEditedAgain()
        {
            var server = await Login();
            var context = new SessionContext(server);
            var repository = new JackpotRepository(server);
            Assert.Contains(Node(ServerExplorer.NAME, "Casino", "Jackpots").TreeActionTypes, type => type == typeof(CreateBadBeatJackpotAction));

            var create = new CreateBadBeatJackpotViewModel(context, repository);
            await create.Load();
            Assert.Equal("game-names-texas-holdem", create.GameType.Value);
            Assert.Equal(2, create.MinActivePlayers);
            // Another game type's combinations replace the chosen one without a null choice.
            create.GameType = Id("game-names-omaha");
            Assert.Equal("combination-four-of-a-kind", create.MinCombinationsViewModel.SelectedKey.Value);
            Assert.False(create.CanSetPocketCardsInTop3ofFullHouse);
            create.GameType = Id("game-names-texas-holdem");
            create.GeneralSettingsViewModel.Name = "Omaha bad beat";
            create.GeneralSettingsViewModel.InitialAmount = 300m;
            create.MinActivePlayers = 5;
            Assert.True(await Save(create));

            var names = await repository.GetJackpotNames(new[] { context.Constants.JackpotTypeIds.BadBeatJackpot }, null, null, null);
            var created = names.Objects.Single(item => item.Name == "Omaha bad beat");
            var edit = new EditBadBeatJackpotViewModel(created.Guid, context, repository);
            await edit.Load();
            Assert.Equal("game-names-texas-holdem", edit.GameType.Value);
            Assert.Equal(5, edit.MinActivePlayers);
            Assert.Equal(300m, edit.GeneralSettingsViewModel.CurrentAmount);
            edit.MinRake = 2m;
            Assert.True(await Save(edit));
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
            Assert.Equal(100m, new BountyJackpotPrizeByBuyIn(1000m, 100m).Probability);
            Assert.Throws<ArgumentException>(() => new BountyJackpotPrizeByBuyIn(0m, 50m));
            Assert.Throws<ArgumentException>(() => new BountyJackpotPrizeByBuyIn(2m, 100.01m));
            Assert.Throws<ArgumentException>(() => new BountyJackpotPrize(0m, 50m));
            Assert.Throws<ArgumentException>(() => new BountyJackpotPrize(100.01m, 50m));
        }

        [Fact]
        public async Task ATournamentJackpotIsCreatedWithItsDistributionAndEditedAgain()
        {
            var server = await Login();
            var context = new SessionContext(server);
            var repository = new JackpotRepository(server);
            var create = new CreateTournamentJackpotViewModel(repository, context, null);
            create.GeneralSettingsViewModel.Name = "Sunday jackpot";
            create.GeneralSettingsViewModel.InitialAmount = 100m;
            create.ChanceToWin = 2.5m;
            Assert.True(await Save(create));

            var names = await repository.GetJackpotItems(new[] { context.Constants.JackpotTypeIds.TournamentJackpot });
            var created = Assert.Single(names.Objects);
            Assert.Equal("Sunday jackpot", created.Name);
            Assert.Equal("jackpot-status-active", created.Status.Value);
            var edit = new EditTournamentJackpotViewModel(created.Guid, repository, context);
            await edit.Load();
            Assert.Equal(2.5m, edit.ChanceToWin);
            Assert.Equal(100m, edit.GeneralSettingsViewModel.InitialAmount);
        }

        [Fact]
        public void BadBeatRulesRefuseWrongPlayersAndPercentsOverAHundred()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new Requirements(Id("game"), 11, 0m, Id("combination"), false));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Requirements(Id("game"), 4, -1m, Id("combination"), false));
            Assert.Throws<ArgumentOutOfRangeException>(() => new PayoutPercents(0m, 30m, 10m, 5m, 0m));
            Assert.Throws<General.LogicException>(() => new PayoutPercents(60m, 30m, 10m, 5m, 0m));
        }

        [Fact]
        public async Task ASlotPoolsReservationAndTimeoutsLoadInMinutesAndSaveWithTheirReservations()
        {
            var server = await Login();
            Assert.Contains(Node(ServerExplorer.NAME, "Casino").TreeActionTypes, type => type == typeof(EditReserveAndTimeoutSettingsAction));
            var viewModel = EditReserveAndTimeoutSettingsAction.CreateViewModel(server);
            await viewModel.Load();
            Assert.Equal("Lobby", viewModel.AvailabilityType);
            Assert.True(viewModel.IsLobby);
            Assert.Equal(2, viewModel.TakeMachineTimeout);
            Assert.Equal(2, viewModel.ProlongReservationDuration);
            Assert.Equal(new[] { 1, 100 }, viewModel.ReservationViewModel.Reservations.Select(r => r.MinSpins));

            // A reservation added between two splits their spin ranges.
            viewModel.ReservationViewModel.SpinsToAdd = 50;
            viewModel.ReservationViewModel.DurationToAdd = 10;
            viewModel.ReservationViewModel.AddReservationCommand.Execute(null);
            Assert.Equal(new int?[] { 49, 99, null }, viewModel.ReservationViewModel.Reservations.Select(r => r.MaxSpins));
            viewModel.SlowPlayTimeoutEnabled = false;
            Assert.True(await Save(viewModel));

            var again = EditReserveAndTimeoutSettingsAction.CreateViewModel(server);
            await again.Load();
            Assert.False(again.SlowPlayTimeoutEnabled);
            Assert.Equal(0, again.SlowPlayTimeout);
            Assert.Equal(new long[] { 5, 10, 15 }, again.ReservationViewModel.Reservations.Select(r => r.Duration));
        }

        [Fact]
        public async Task ChatAdvertisementsLoadWithoutImagesAndKeepTheStoredImagesUnlessChanged()
        {
            var server = await Login();
            Assert.Contains(Node(ServerExplorer.NAME, "Casino").TreeActionTypes, type => type == typeof(AddAdvertisementsAction));
            var loaded = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_ADVERTISEMENTS, server, typeof(BLAdvertisementEditable));
            var advertisement = loaded.Objects.Cast<BLAdvertisementEditable>().Single();
            Assert.Null(advertisement.Image);
            var origin = advertisement.Clone();
            advertisement.Text = "Play more";
            var added = new BLAdvertisementEditable { Text = "New one", Image = new byte[] { 1, 2 } };
            Assert.False(new BLAdvertisementArgs(advertisement, origin).ImagesChanged);
            Assert.True(new BLAdvertisementArgs(added, null).ImagesChanged);

            var args = new TSetAdvertisementArgs
            {
                advertisements = TLConverter.PrepareBizObjectListToTransportArray<TAdvertisement, BLAdvertisementArgs>(
                    new[] { new BLAdvertisementArgs(advertisement, origin), new BLAdvertisementArgs(added, null) })
            };
            Assert.True((await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_ADVERTISEMENTS, server, new object[] { args }, typeof(BLAdvertisement))).IsLoaded);

            var images = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_ADVERTISEMENT_IMAGES, server, new object[] { advertisement.Guid }, typeof(BLAdvertisementImages));
            Assert.NotNull(images.Objects.Cast<BLAdvertisementImages>().Single().Image);
            var all = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_ADVERTISEMENTS, server, typeof(BLAdvertisementEditable));
            Assert.Equal(new[] { "New one", "Play more" }, all.Objects.Cast<BLAdvertisementEditable>().Select(a => a.Text).OrderBy(t => t));
        }

        [Fact]
        public async Task ExternalGamesAreCreatedAndRemoteGamesEnabledOrDisabled()
        {
            var server = await Login();
            var context = new SessionContext(server);
            var create = CreateExternalGameAction.CreateViewModel(server);
            await create.Load();
            Assert.Equal("Game aggregator", create.RemoteSystem.Name);
            Assert.True(create.HasErrors || string.IsNullOrEmpty(create.GameName));
            create.GameName = "Crash";
            create.ExternalGameId = "crash-1";
            // An external game needs its image.
            Assert.False(await Save(create));
            using (var bitmap = new System.Drawing.Bitmap(304, 204))
            using (var stream = new System.IO.MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                create.UploadImageViewModel.Image = stream.ToArray();
            }

            Assert.True(await Save(create));

            // Both games are listed; the row action opens each in its own editor.
            var explorer = await Open(server, Node(ServerExplorer.NAME, "Casino", "Remote games"));
            var rows = explorer.Rows.Cast<RemoteGameReport>().ToDictionary(row => row.GameName);
            Assert.Equal("Game aggregator", rows["Aggregated Roulette"].RemoteSystem);
            Assert.Equal("crash-1", rows["Crash"].ExternalGameId);
            Assert.Equal(ActionState.Normal, State(typeof(EditRemoteGameAction), explorer, rows["Crash"]));
            var external = Assert.IsType<ExternalGameSettingsViewModel>(EditRemoteGameAction.CreateViewModel(rows["Crash"]));
            await external.Load();
            Assert.Equal("Crash", external.GameName);

            var repository = new RemoteGamesRepository(server);
            var remote = Assert.IsType<RemoteGameSettingsViewModel>(EditRemoteGameAction.CreateViewModel(rows["Aggregated Roulette"]));
            await remote.Load();
            Assert.Equal("Game aggregator", remote.RemoteSystem);
            Assert.Equal("USD", remote.Currency);
            Assert.True(remote.UploadImageViewModel.IsEnable);
            remote.IsEnable = false;
            Assert.True(await Save(remote));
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
            var sessionData = SessionDataCache.Instance[server];
            var config = sessionData.GetCasinoGameWizardConfigs("Lucky Sevens");
            Assert.True(config.AutocontrolEditable && config.ComfortPlayEditable && config.JackpotsEditable);
            Assert.Equal(sessionData.Constants.CasinoGameMathGui.Empty, config.GuiVariantGuid);
            Assert.False(sessionData.GetCasinoGameWizardConfigs("Token Slots").ComfortPlayEditable);
            Assert.Equal("wallet-tokens", sessionData.GamesConfig.CasinoGamesDictionary["Token Slots"].Wallet.Value);
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => sessionData.GetCasinoGameWizardConfigs("Poker"));

            // Comfortable play takes its Supports flag from the game math.
            var wizard = new BLGameParametersWizard(new TGameParametersWizard
            {
                gameMath = new TCasinoGameMath { payoutPercent = 95, supportsComfortablePlay = true, allowedPayoutPercents = new[] { 94d, 95d } },
                autocontrol = new TAutocontrol { bankAvailableAmount = 500m.PrepareMoney(), bankReservedAmount = 20m.PrepareMoney(), controlled = true },
                comfortablePlay = new TComfortablePlay { maxLossChain = 5 },
                jackpots = new TJackpots { jackpots = new TJackpot[0], jackpotsPercent = 40 }
            }, server);
            Assert.True(wizard.ComfortablePlay.SupportsComfortablePlay);
            wizard.ComfortablePlay.MaxLossChain = 0;
            var sent = (TGameParametersWizard)wizard.CreateTransport();
            Assert.Equal(0, sent.comfortablePlay.maxLossChain);
            Assert.Equal(500m, sent.autocontrol.bankAvailableAmount.GetDecimal());
            Assert.Equal(40, sent.jackpots.jackpotsPercent);
            // The server's list of allowed percents is not sent back.
            Assert.Equal(95, sent.gameMath.payoutPercent);
            Assert.Null(((TCasinoGameMath)sent.gameMath).allowedPayoutPercents);
        }

        [Fact]
        public void CasinoPlayerOptionsComeBackAsEditedAndAutoplayListsDropWhatIsNotANumber()
        {
            var parameter = new CasinoGameSettingsParameter
            {
                PayoutPercent = 95,
                AvailablePayoutPercent = new[] { 92, 95, 97 },
                MinimumReelSpinTime = 500,
                Autoplay = new CasinoAutoplayParameters { Enabled = false, MaximumSpins = new[] { 10, 50 } }
            };
            var viewModel = new CasinoParametersViewModel(parameter);
            Assert.True(viewModel.MaximumSpins.IsReadOnly);
            Assert.True(viewModel.HasErrors || viewModel.MinimumReelSpinTime == 500);
            viewModel.SelectedPayoutPercent = 97;
            viewModel.AutoplayEnabled = true;
            viewModel.MaximumSpins.Values = "10, x, 100";
            viewModel.TotalLossLimits.Values = "5.5, 20";
            var result = viewModel.GetParameters();
            Assert.Equal(97, result.PayoutPercent);
            Assert.Equal(new[] { 10, 100 }, result.Autoplay.MaximumSpins);
            Assert.Equal(new[] { 5.5m, 20m }, result.Autoplay.TotalLossLimits.Values);
            Assert.Null(new CasinoParametersViewModel(new CasinoGameSettingsParameter()).GetParameters().Autoplay);
        }
    }
}
