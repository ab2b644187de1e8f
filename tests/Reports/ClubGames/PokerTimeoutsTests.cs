using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts.Transport;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.Tests.AutoUpdater;
using Com.Torsatra.ServiceManager.TransportLayer;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.ClubGames
{
    public class PokerTimeoutsTests
    {
        /// <summary>
        /// A login to a server stand-in whose stored files (the default animations) are served over
        /// HTTP, with the features the editor's sections need.
        /// </summary>
        private static async Task<ServerConnect> Login(UpdateFilesServer files, params FeatureKeys[] features)
        {
            ServerManager.Instance.SetChannel(files.Url, new GameServer());
            var server = await ReportsSession.LoginAt(files.Url, "pokeradmin");
            foreach (var feature in features)
            {
                FeatureManager.Instance.AddFeature(feature, new BLFeatureConfigItem(feature.ToString(), null), server);
            }

            return server;
        }

        [Fact]
        public async Task PokerGamesSettingsLoadInTheirUnitsAndSaveWhatWasEdited()
        {
            using (var files = new UpdateFilesServer())
            {
                var server = await Login(files, FeatureKeys.POKER_RING_GAMES, FeatureKeys.TICKETS, FeatureKeys.EMAIL_NOTIFICATION);
                var folder = ClubGamesSession.Node("Poker settings");
                Assert.Contains(folder.TreeActions, action => action is PokerTimeoutsSettingsAction);

                var viewModel = PokerTimeoutsSettingsAction.CreateViewModel(server);
                await viewModel.Load();
                Assert.Equal(60, viewModel.TimeToBuyChips);
                Assert.Equal(1.5m, viewModel.DelayBetweenHands);
                Assert.Equal(30, viewModel.BuyInLimitPeriod);
                Assert.True(viewModel.KickOutChecked);
                Assert.True(viewModel.SendNotification);
                Assert.Equal((2, "date-period-daily"), (viewModel.PeriodCount, viewModel.PeriodType.Value));
                Assert.Equal("animation-bomb-pot.zip", viewModel.BombPotAnimationViewModel.FileName);

                viewModel.TimeToBuyChips = 45;
                viewModel.KickOutChecked = false;
                viewModel.SendNotification = false;
                viewModel.BombPotAnimationViewModel.Enabled = false;
                Assert.True(await ReportsSession.Save(viewModel));

                var again = PokerTimeoutsSettingsAction.CreateViewModel(server);
                await again.Load();
                Assert.Equal(45, again.TimeToBuyChips);
                Assert.False(again.KickOutChecked);
                Assert.False(again.BombPotAnimationViewModel.Enabled);
                // The reminder is kept off; its period falls back to one day.
                Assert.False(again.SendNotification);
                Assert.Equal((1, "date-period-daily"), (again.PeriodCount, again.PeriodType.Value));
                Assert.Equal("animation-bomb-pot.zip", again.BombPotAnimationViewModel.FileName);
            }
        }

        [Fact]
        public async Task FieldsOfFeaturesTheServerLacksAreLeftAsTheServerHasThem()
        {
            using (var files = new UpdateFilesServer())
            {
                var server = await Login(files);
                var viewModel = PokerTimeoutsSettingsAction.CreateViewModel(server);
                await viewModel.Load();
                // Only zero is refused, and only in a section whose feature is on.
                viewModel.TimeToBuyChips = 0;
                viewModel.DelayBetweenHands = 2;
                Assert.True(await ReportsSession.Save(viewModel));

                var config = (await new TimeoutsSettingsRepository(server).GetPokerTimeoutSettings()).Value;
                Assert.Equal(TimeSpan.FromSeconds(60), config.TimeToBuyChips);
                Assert.Equal(TimeSpan.FromSeconds(2), config.DelayBetweenHands);
                // Without the tickets and email features the reminder is not read.
                Assert.Null(config.TicketExpirationReminderConfig);
            }
        }

        [Fact]
        public void TimingsTravelInTheUnitsTheirNamesGive()
        {
            var config = new CommonGameConfig
            {
                DelayBetweenHands = TimeSpan.FromSeconds(1.5),
                KickInactivePlayersFromBoostAfterTime = TimeSpan.FromSeconds(90),
                TimeToAcceptRejectRematch = 20,
                BustedPlayerAnimationKoTournaments = Animation("ko"),
                BustedPlayerAnimationNonKoTournaments = Animation("non-ko"),
                BombPotAnimation = Animation("bomb")
            };
            var transport = CommonGameConfigTransportConverter.CovertToTransport(config);
            Assert.Equal(1500, transport.timeConfig.delayBetweenHandsMillis);
            // The boost kick goes in whole minutes, the rematch in seconds.
            Assert.Equal(1, transport.timeConfig.kickInactivePlayersFromBoostAfterMinutes);
            Assert.Equal(20, transport.timeConfig.timeToAcceptRejectRematchSeconds);
            Assert.Null(transport.timeConfig.timeToBuyChipsMillis);
            // A default animation is sent without its file.
            Assert.Null(transport.animationConfigs.bombPot.file);
            Assert.Null(transport.ticketExpirationReminderConfig);
        }

        private static AnimationConfig Animation(string id)
        {
            return new AnimationConfig(new FileStorageItem(new BLBaseGUID(id), id + ".zip", new byte[0])) { Time = TimeSpan.FromSeconds(1) };
        }
    }
}
