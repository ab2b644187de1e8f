using System;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Periods;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View;
using Com.Torsatra.ServiceManager.ReportsBase;

using NodaTime;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Poker
{
    /// <summary>
    /// The live tournaments list and editor, from the registered node and actions through the
    /// action logic, the editor's view models, the repository and CommManagers to the stand-in and
    /// back; the editor's window is not opened.
    /// </summary>
    public class LiveTournamentTests
    {
        private const string StoredId = "live-setting-sunday-main";

        private static async Task<ServerConnect> Login()
        {
            var server = await PokerSession.Login();
            FeatureManager.Instance.AddFeature(FeatureKeys.POKER_LIVE_TOURNAMENTS,
                new BLFeatureConfigItem(FeatureKeys.POKER_LIVE_TOURNAMENTS.ToString(), null), server);
            return server;
        }

        /// <summary>
        /// Saves as the window's Save button does and waits for the outcome.
        /// </summary>
        private static Task<bool> Save(LiveTournamentSettingViewModel viewModel) => ReportsSession.Save(viewModel, TimeSpan.FromSeconds(10));

        private static void StartIn(LiveTournamentSettingViewModel viewModel, int days, string zone)
        {
            var start = viewModel.LiveTournamentSettingScheduleViewModel.StartDateTimeLiveTournamentViewModel;
            start.TimeZoneViewModel.SelectedTimeZoneId = zone;
            start.Date = DateTime.Today.AddDays(days);
            start.Time = new DateTime(1, 1, 1, 20, 0, 0);
        }

        [Fact]
        public async Task CreatedLiveTournamentIsStoredWithItsLiveRulesAndListed()
        {
            var server = await Login();
            FeatureManager.Instance.AddFeature(FeatureKeys.TAGS, new BLFeatureConfigItem(FeatureKeys.TAGS.ToString(), null), server);
            var node = ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.LIVE_TOURNAMENTS);
            Assert.IsType<CreateLiveTournamentSettingAction>(node.TreeActions.Single());
            Assert.IsType<OpenLiveTournamentSettingAction>(node.DefaultAction);

            // The editor opens with its defaults: the default wallet's cash pocket and its games, a
            // day's announcement and three hours after completion.
            var viewModel = await new LiveTournamentSettingActionLogic(server).CreateViewModel(OperationType.Create, null, null);
            var general = viewModel.LiveTournamentSettingGeneralViewModel;
            Assert.Equal("Create Live Tournament", viewModel.Caption);
            Assert.True(viewModel.IsCreateMode);
            Assert.Equal(PocketType.Cash, general.CurrencySingleSelectViewModel.Pocket);
            Assert.Equal(new[] { "ChinesePoker", "TexasHoldemNL" }, general.GameSelectionSingleSelectViewModel.Items.Select(game => game.Key).OrderBy(key => key));
            var announcement = viewModel.LiveTournamentSettingScheduleViewModel.AnnouncementLiveTournamentViewModel;
            Assert.Equal((1, PeriodType.Day), (announcement.AnnouncePeriodValue, announcement.AnnouncePeriodType));
            Assert.Equal((3, PeriodType.Hour), (announcement.CompletedPeriodValue, announcement.CompletedPeriodType));

            // Filled in as an admin does: a name in German only, the game, buy-in, prize pool, start, a tag.
            var name = "Live " + Guid.NewGuid();
            general.LocalizedTextViewModels.Single(text => text.LanguageCode.Code == "de").Name = name;
            general.GameSelectionSingleSelectViewModel.SelectedKey = "TexasHoldemNL";
            general.BuyIn = 150m;
            general.PrizePool = 5000m;
            Assert.True(general.TagsVisible);
            general.TokenViewModel.SelectedTags = new[] { "live" };
            StartIn(viewModel, 10, "Europe/Berlin");
            Assert.True(await Save(viewModel));

            // Stored as a live tournament that starts once, with no breaks nor password, tickets
            // allowed and single entry; listed under its name.
            var row = (await ReportsSession.Open(server, node)).Rows.Cast<BLLiveTournament>().Single(r => r.Name == name);
            var stored = (await new TournamentSettingRepository(server).Get(row.Guid)).Value;
            var constants = SessionDataCache.Instance[server].Constants;
            Assert.Equal(TourneyTypes.Live, stored.TourneyType);
            Assert.Equal(("TexasHoldemNL", 150m, 5000m), (stored.GameName, stored.BuyIn, stored.LiveTournamentPrizePool));
            Assert.Equal(constants.TournamentBreakTypes.None, stored.BreakScheduleType);
            Assert.Equal(constants.PasswordTypes.NoPassword, stored.PasswordType);
            Assert.True(stored.AllowTournamentTickets && stored.SingleEntry && !stored.EnableNow);
            Assert.Equal(new[] { "live" }, stored.Tags);
            Assert.Equal(name, stored.Captions.Single(text => text.LanguageCode.Equals(new LanguageCode("de"))).Text);
            var schedule = Assert.IsType<BLOnceSchedule>(stored.Schedule);
            Assert.Equal("Europe/Berlin", schedule.TimeZone.Id);
            Assert.Equal(new LocalDateTime(2000, 1, 1, 20, 0).TimeOfDay, schedule.StartDates.Single().TimeOfDay);
            Assert.Equal((TimeSpan.FromDays(1), TimeSpan.FromHours(3)), (stored.AnnouncePeriod, stored.CompletePeriod));
        }
        [Fact]
        public async Task StoredLiveTournamentOpensForEditOrViewAndClonesAsANewOne()
        {
            var server = await Login();
            var row = (await ReportsSession.Open(server, ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.LIVE_TOURNAMENTS)))
                .Rows.Cast<BLLiveTournament>().Single(r => r.Guid.Value == StoredId);
            Assert.True(new OpenLiveTournamentSettingActionLogic(server).EditSettingEnabled(row));
            var logic = new LiveTournamentSettingActionLogic(server);

            // Edit: the stored values, the game locked, the start in the tournament's own zone.
            var edit = await logic.CreateViewModel(OperationType.Edit, "Virgin", row.Guid);
            var general = edit.LiveTournamentSettingGeneralViewModel;
            Assert.Equal("Edit Live Tournament 'Sunday Main Event' #" + StoredId, edit.Caption);
            Assert.Equal(("Virgin", false), (edit.StatusName, general.IsReadOnly));
            Assert.True(general.GamesIsReadOnly);
            Assert.Equal(("TexasHoldemNL", 200m, 10000m), (general.GameSelectionSingleSelectViewModel.SelectedKey, general.BuyIn, general.PrizePool));
            Assert.Equal("Sunday Main Event", general.SelectedLocalizedTextViewModel.Name);
            Assert.Equal("Sonntags-Hauptturnier", general.LocalizedTextViewModels.Single(text => text.LanguageCode.Code == "de").Name);
            var start = edit.LiveTournamentSettingScheduleViewModel.StartDateTimeLiveTournamentViewModel;
            Assert.Equal(new LocalDateTime(2030, 6, 2, 19, 0), start.StartDateTime);
            var announcement = edit.LiveTournamentSettingScheduleViewModel.AnnouncementLiveTournamentViewModel;
            Assert.Equal((3, PeriodType.Day), (announcement.AnnouncePeriodValue, announcement.AnnouncePeriodType));

            // View: everything read-only, no save.
            var view = await logic.CreateViewModel(OperationType.View, "Virgin", row.Guid);
            Assert.StartsWith("View Live Tournament", view.Caption);
            Assert.True(view.LiveTournamentSettingGeneralViewModel.IsReadOnly && view.LiveTournamentSettingScheduleViewModel.IsReadOnly);

            // Clone: a new virgin setting with the stored values, listed under its new name; the stored
            // one stays as it was.
            var clone = await logic.CreateViewModel(OperationType.Clone, null, row.Guid);
            Assert.Equal(("Clone Live Tournament", true, null), (clone.Caption, clone.IsCreateMode, clone.SettingId));
            Assert.False(clone.LiveTournamentSettingGeneralViewModel.GamesIsReadOnly);
            clone.LiveTournamentSettingGeneralViewModel.BuyIn = 300m;
            var name = "Monday Main Event " + Guid.NewGuid();
            clone.LiveTournamentSettingGeneralViewModel.SelectedLocalizedTextViewModel.Name = name;
            Assert.True(await Save(clone));
            var repository = new TournamentSettingRepository(server);
            var rows = (await ReportsSession.Open(server, ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.LIVE_TOURNAMENTS)))
                .Rows.Cast<BLLiveTournament>().ToList();
            Assert.Equal("Sunday Main Event", rows.Single(r => r.Guid.Value == StoredId).Name);
            Assert.Equal(200m, (await repository.Get(row.Guid)).Value.BuyIn);
            var copy = (await repository.Get(rows.Single(r => r.Name == name).Guid)).Value;
            Assert.Equal((300m, "setting-status-virgin", "TexasHoldemNL"), (copy.BuyIn, copy.Status.Value, copy.GameName));
        }

        [Fact]
        public async Task EditorRulesWalletGamesOtherTabErrorsAndOnlyLiveSettings()
        {
            var server = await Login();
            var logic = new LiveTournamentSettingActionLogic(server);
            var viewModel = await logic.CreateViewModel(OperationType.Create, null, null);
            var general = viewModel.LiveTournamentSettingGeneralViewModel;

            // A Chinese poker game makes a Chinese tournament; another wallet offers its own games
            // and drops a game it does not have.
            general.GameSelectionSingleSelectViewModel.SelectedKey = "ChinesePoker";
            Assert.Equal(TournamentType.Chinese, general.TournamentType);
            general.CurrencySingleSelectViewModel.SelectWallet(new BLBaseGUID("wallet-eur"));
            Assert.Equal(new[] { "OmahaPL" }, general.GameSelectionSingleSelectViewModel.Items.Select(game => game.Key));
            Assert.Null(general.GameSelectionSingleSelectViewModel.SelectedKey);

            // Valid general settings and a start that has passed: the general tab tells of the
            // schedule's errors, and nothing is saved.
            general.LocalizedTextViewModels.First().Name = "Past";
            StartIn(viewModel, -1, "Europe/London");
            Assert.False(viewModel.Validate());
            Assert.True(viewModel.ShowInactiveTabError);
            Assert.Equal("There are errors in schedule", viewModel.GetErrors(nameof(viewModel.ShowInactiveTabError)).Cast<object>().Single().ToString());

            // No name in any language is an error of the general tab.
            general.LocalizedTextViewModels.First().Name = "";
            Assert.False(general.Validate());

            // The live editor opens live settings only, and an unknown one not at all.
            var sitNGo = new BLTournamentSetting(TourneyTypes.SitAndGo, server) { Name = "Not live " + Guid.NewGuid() };
            Assert.True(await new TournamentSettingRepository(server).Save(sitNGo));
            var notLive = await Assert.ThrowsAsync<TorsatraException>(() => logic.CreateViewModel(OperationType.Edit, null, sitNGo.Guid));
            Assert.Contains("is not a live tournament", notLive.Message);
            await Assert.ThrowsAsync<TorsatraException>(() => logic.CreateViewModel(OperationType.View, null, new BLBaseGUID("no-such-setting")));
        }
    }
}
