/*
 * Tests the poker timeouts settings editor: loading and saving its view model for a session with
 * chosen features, checks that depend on those features, and the conversion of a config to its
 * transport form. Login registers a GameServer channel under the URL of an UpdateFilesServer,
 * which serves stored files such as the default animations, then adds each requested feature for
 * that server. Each test builds a view model with PokerTimeoutsSettingsAction.CreateViewModel and
 * awaits Load before reading or editing it. A save is verified by loading a fresh view model.
 * WindowBoxes reads the settings window's XAML from the source tree, so the round trip covers
 * every text box the window binds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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
            // Registers the GameServer under the file server's URL, the same URL that LoginAt then
            // connects to.
            ServerManager.Instance.SetChannel(files.Url, new GameServer());
            var server = await ReportsSession.LoginAt(files.Url, "pokeradmin");
            foreach (var feature in features)
            {
                // Each feature is added for the session that has just logged in. When no features
                // are passed the loop does nothing, and the server has none of these features.
                FeatureManager.Instance.AddFeature(feature, new BLFeatureConfigItem(feature.ToString(), null), server);
            }

            return server;
        }

        /// <summary>
        /// The properties of the boxes the settings window shows itself, as its XAML binds them.
        /// </summary>
        private static IEnumerable<string> WindowBoxes()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test's base directory to the first ancestor that contains the
            // reports project folder.
            while (!Directory.Exists(Path.Combine(folder.FullName, "003_ComTorsatraServiceManagerReports")))
            {
                folder = folder.Parent;
            }

            var xaml = File.ReadAllText(Path.Combine(folder.FullName, "003_ComTorsatraServiceManagerReports", "src", "Games", "ClubGames", "Poker", "Settings",
                "Timeouts", "PokerTimeoutsSettingsWindow.xaml"));
            // Captures the property name that follows "{Binding " in each TextBox whose first
            // attribute is Text. For example, <TextBox Text="{Binding TimeToBuyChips" gives
            // TimeToBuyChips. A box that lists another attribute before Text is not matched.
            return Regex.Matches(xaml, @"<TextBox Text=""\{Binding (\w+)").Cast<Match>().Select(match => match.Groups[1].Value);
        }

        [Fact]
        public async Task PokerGamesSettingsLoadInTheirUnitsAndSaveWhatWasEdited()
        {
            using (var files = new UpdateFilesServer())
            {
                // These features turn on every section of the editor, so every box takes part in
                // loading, checking and saving.
                var server = await Login(files, FeatureKeys.POKER_RING_GAMES, FeatureKeys.BOOST_POKER, FeatureKeys.POKER_TOURNAMENTS, FeatureKeys.BAD_BEAT_JACKPOT,
                    FeatureKeys.CHINESE_POKER_RING_GAMES, FeatureKeys.BOUNTY_JACKPOT, FeatureKeys.KNOCKOUT_TOURNAMENTS, FeatureKeys.TICKETS, FeatureKeys.EMAIL_NOTIFICATION);
                var folder = ClubGamesSession.Node("Poker settings");
                Assert.Contains(folder.TreeActions, action => action is PokerTimeoutsSettingsAction);

                var viewModel = PokerTimeoutsSettingsAction.CreateViewModel(server);
                await viewModel.Load();
                Assert.Equal(60, viewModel.TimeToBuyChips);
                // Values load in the units the editor shows. DelayBetweenHands is 1.5 seconds as a
                // decimal, and TimeToBuyChips is 60 seconds.
                Assert.Equal(1.5m, viewModel.DelayBetweenHands);
                Assert.Equal(30, viewModel.BuyInLimitPeriod);
                Assert.True(viewModel.KickOutChecked);
                Assert.True(viewModel.SendNotification);
                Assert.Equal((2, "date-period-daily"), (viewModel.PeriodCount, viewModel.PeriodType.Value));
                Assert.Equal("animation-bomb-pot.zip", viewModel.BombPotAnimationViewModel.FileName);

                // Each box of the window keeps what is typed in it, the bomb pot time too.
                var typed = new Dictionary<string, decimal>();
                // Every bound property is found on the view model by name through reflection, so a
                // box with no matching property would stop the test here.
                foreach (var property in WindowBoxes().Select(box => viewModel.GetType().GetProperty(box)))
                {
                    // Each value is raised by one from what was loaded. For example,
                    // TimeToBuyChips 60 becomes 61 and DelayBetweenHands 1.5 becomes 2.5.
                    typed[property.Name] = Convert.ToDecimal(property.GetValue(viewModel)) + 1;
                    // ChangeType converts the decimal back to the property's own type, so an int
                    // property receives 61 rather than 61m.
                    property.SetValue(viewModel, Convert.ChangeType(typed[property.Name], property.PropertyType));
                }

                viewModel.BombPotAnimationViewModel.Time = 4.5m;
                Assert.True(await ReportsSession.Save(viewModel));
                var again = PokerTimeoutsSettingsAction.CreateViewModel(server);
                await again.Load();
                // The key sits in both tuples, so a failed comparison names the box whose value
                // did not come back.
                Assert.All(typed, box => Assert.Equal((box.Key, box.Value), (box.Key, Convert.ToDecimal(again.GetType().GetProperty(box.Key).GetValue(again)))));
                Assert.Equal(4.5m, again.BombPotAnimationViewModel.Time);

                again.KickOutChecked = false;
                again.SendNotification = false;
                // Turning off the bomb pot animation is saved along with the two switches.
                again.BombPotAnimationViewModel.Enabled = false;
                Assert.True(await ReportsSession.Save(again));
                var last = PokerTimeoutsSettingsAction.CreateViewModel(server);
                await last.Load();
                Assert.False(last.KickOutChecked);
                Assert.False(last.BombPotAnimationViewModel.Enabled);
                // The reminder is kept off; its period falls back to one day.
                Assert.False(last.SendNotification);
                Assert.Equal((1, "date-period-daily"), (last.PeriodCount, last.PeriodType.Value));
                // The disabled animation still keeps its file name after the reload.
                Assert.Equal("animation-bomb-pot.zip", last.BombPotAnimationViewModel.FileName);
            }
        }

        [Fact]
        public async Task FieldsOfFeaturesTheServerLacksAreLeftAsTheServerHasThem()
        {
            using (var files = new UpdateFilesServer())
            {
                // No features are added, so no section's check applies to this view model.
                var server = await Login(files);
                var viewModel = PokerTimeoutsSettingsAction.CreateViewModel(server);
                await viewModel.Load();
                // Only zero is refused, and only in a section whose feature is on.
                viewModel.TimeToBuyChips = 0;
                viewModel.DelayBetweenHands = 2;
                // The save succeeds even though TimeToBuyChips is zero.
                Assert.True(await ReportsSession.Save(viewModel));

                // Reads the stored config straight from the repository. The zero was not written,
                // so TimeToBuyChips is still 60 seconds, while the delay went through as 2
                // seconds.
                var config = (await new TimeoutsSettingsRepository(server).GetPokerTimeoutSettings()).Value;
                Assert.Equal(TimeSpan.FromSeconds(60), config.TimeToBuyChips);
                Assert.Equal(TimeSpan.FromSeconds(2), config.DelayBetweenHands);
                // Without the tickets and email features the reminder is not read.
                Assert.Null(config.TicketExpirationReminderConfig);

                // Canceled tournaments are shown only where tournaments are licensed.
                var tournaments = PokerTimeoutsSettingsAction.CreateViewModel(await Login(files, FeatureKeys.POKER_TOURNAMENTS));
                await tournaments.Load();
                tournaments.TimeoutToShowCanceledTournaments = 0;
                // With tournaments licensed, a zero canceled-tournament timeout is an error at
                // once, without saving.
                Assert.True(tournaments.HasErrors);
                var ringGames = PokerTimeoutsSettingsAction.CreateViewModel(await Login(files, FeatureKeys.POKER_RING_GAMES));
                await ringGames.Load();
                ringGames.TimeoutToShowCanceledTournaments = 0;
                // With ring games only, the same zero raises no error.
                Assert.False(ringGames.HasErrors);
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
            // Converts the business config to its transport form; the call is named
            // CovertToTransport.
            var transport = CommonGameConfigTransportConverter.CovertToTransport(config);
            // 1.5 seconds become 1500 milliseconds.
            Assert.Equal(1500, transport.timeConfig.delayBetweenHandsMillis);
            // The boost kick goes in whole minutes, the rematch in seconds.
            Assert.Equal(1, transport.timeConfig.kickInactivePlayersFromBoostAfterMinutes);
            // TimeToAcceptRejectRematch is already a count of seconds and passes as 20.
            Assert.Equal(20, transport.timeConfig.timeToAcceptRejectRematchSeconds);
            // A time left unset in the config stays null in the transport.
            Assert.Null(transport.timeConfig.timeToBuyChipsMillis);
            // A default animation is sent without its file.
            Assert.Null(transport.animationConfigs.bombPot.file);
            // No reminder config was given, and none is made up.
            Assert.Null(transport.ticketExpirationReminderConfig);
        }

        /// <summary>
        /// Builds a one-second animation over an empty file item whose id and file name come from
        /// the id; for example, "bomb" gives bomb.zip.
        /// </summary>
        private static AnimationConfig Animation(string id)
        {
            return new AnimationConfig(new FileStorageItem(new BLBaseGUID(id), id + ".zip", new byte[0])) { Time = TimeSpan.FromSeconds(1) };
        }
    }
}
