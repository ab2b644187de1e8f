/*
 * Drives the mission-based contest editor end to end. Tests create or edit a setting through
 * TestContestSettingActionLogic, switch its type to mission based, add or change missions through
 * a mission window view model obtained by reflection, save, and read the stored parameters back
 * through ContestSettingRepository. MissionWindow and Stored are the shared helpers. Each window
 * view model is built fresh and must get the bean through Create or Edit before its mission type
 * or details are touched. The last two tests build the view models directly to check removal
 * confirmation and the rules by which one editor field clears or forces another.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.PlayHands;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.PlayHands.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.WinHandsAgainstCombination;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.WinHandsAgainstCombination.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.KickPlayers;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.PlayTournaments;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.PlayTournaments.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Contests
{
    /// <summary>
    /// The mission-based contest parameters in the contest setting editor, the mission
    /// window's view model (built by the editor's navigation service, stopping before the window
    /// opens) and the missions' transports through the server stand-in.
    /// </summary>
    public class MissionTests
    {
        /// <summary>
        /// Id of the seeded mission-based setting that the edit test opens, changes and saves back.
        /// </summary>
        private static readonly BLBaseGUID StoredId = ContestsSession.Guid("contest-setting-missions");

        /// <summary>
        /// The mission view model as MissionNavigationService builds it for its window, with the
        /// bean of the contest's missions.
        /// </summary>
        private static (MissionViewModel ViewModel, MissionBasedContestBean Bean) MissionWindow(MissionBasedViewModel missions)
        {
            // Both members are private instance members, so reflection needs NonPublic | Instance.
            // GetField and GetMethod return null for a missing member, and the GetValue or Invoke
            // after them then throws, which fails the test.
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            var navigation = typeof(MissionBasedViewModel).GetField("navigationService", Private).GetValue(missions);
            // The factory method is invoked directly with no arguments, so the test gets the view
            // model the service would hand its window while no window is shown.
            var viewModel = (MissionViewModel)navigation.GetType().GetMethod("CreateMissionViewModel", Private).Invoke(navigation, null);
            // The bean comes from the same MissionBasedViewModel, so Create or Edit on the
            // returned view model works against the contest's own missions bean.
            return (viewModel, (MissionBasedContestBean)typeof(MissionBasedViewModel).GetField("bean", Private).GetValue(missions));
        }

        /// <summary>
        /// Reads the setting back from the server rather than from the editor, so assertions check
        /// what Save sent. It fails unless the result is loaded and the parameters are mission
        /// based.
        /// </summary>
        private static async Task<MissionBasedContestSettingParameters> Stored(IServer server, BLBaseGUID id)
        {
            var result = await new ContestSettingRepository(server).GetContestSetting(id);
            Assert.True(result.IsLoaded);
            return Assert.IsType<MissionBasedContestSettingParameters>(result.Value.ContestSettingParameters);
        }

        [Fact]
        public async Task AMissionBasedContestIsCreatedWithTheMissionsAddedInTheMissionWindow()
        {
            var server = await ContestsSession.Login();
            var logic = new TestContestSettingActionLogic(server);
            await logic.Create();
            // The random suffix gives this run's setting a name that no other setting on the
            // server shares, so FindByName returns it.
            var name = "Missions " + Guid.NewGuid().ToString("N");
            logic.ViewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = name;
            logic.ViewModel.ContestTypeViewModel.SelectedKey = ContestType.MissionBased;
            var missions = Assert.IsType<MissionBasedViewModel>(logic.ViewModel.ParametersViewModel);
            // With no missions yet the parameters don't validate.
            Assert.False(missions.Validate());
            missions.HideLeaderboard = true;

            // A win-hands mission; its game types and combinations come from GET_SCL_GAME_TYPE_CONFIGS.
            var (window, bean) = MissionWindow(missions);
            window.Create(bean);
            Assert.True(window.IsCreateMode);
            window.SelectedMissionType = MissionType.WinHandsAgainstCombination;
            var winHands = Assert.IsType<WinHandsAgainstCombinationMissionDetailsViewModel>(window.DetailsViewModel);
            Assert.Equal(new[] { "Texas Hold'em", "Omaha" }, winHands.GameTypes.Select(type => type.Value));
            Assert.Equal("combination-pair", winHands.CardsCombinationViewModel.SelectedCombination.Value);
            // Choosing Omaha reloads the combinations, and the default combination moves from pair
            // to full house.
            winHands.SelectedGameType = ContestsSession.Guid("game-names-omaha");
            Assert.Equal("combination-full-house", winHands.CardsCombinationViewModel.SelectedCombination.Value);
            // Saving now, before a name and the other details are filled in, adds no mission.
            window.SaveCommand.Execute(null);
            Assert.Empty(missions.Missions);
            window.Names.First().Name = "Win with a full house";
            winHands.CombinationsNumber = 3;
            winHands.CardsCombinationViewModel.CombinationMustIncludePocketCards = true;
            winHands.CardsCombinationViewModel.PocketCard1 = "A";
            winHands.CardsCombinationViewModel.PocketCard2 = "K";
            winHands.CardsCombinationViewModel.PocketCardsSuited = true;
            // MissionPoints is never set in this window; the stored mission reads 1 for it
            // alongside max hits 2.
            window.MaxHitsPerParticipant = 2;
            window.SaveCommand.Execute(null);

            // A play-tournaments mission finishing in a given place.
            (window, bean) = MissionWindow(missions);
            window.Create(bean);
            window.SelectedMissionType = MissionType.PlayTournaments;
            var tournaments = Assert.IsType<PlayTournamentsMissionDetailsViewModel>(window.DetailsViewModel);
            // A new play-tournaments mission defaults to ReachPrizes.
            Assert.Equal(PlayTournamentsMissionPlayerMust.ReachPrizes, tournaments.SelectedPlayerMust);
            Assert.Contains(tournaments.PlayerMustItems, item => item.Key == PlayTournamentsMissionPlayerMust.TakePlace && item.Value == "Take the place");
            // Only the last language's name is filled in. The stored mission has that single name,
            // in "ru", so empty names are not kept.
            window.Names.Last().Name = "Turniere";
            tournaments.Tournaments = 4;
            tournaments.PlayerMustEnabled = true;
            tournaments.SelectedPlayerMust = PlayTournamentsMissionPlayerMust.TakePlace;
            tournaments.Place = 2;
            window.SaveCommand.Execute(null);

            // Both rows are editable because they belong to a contest that hasn't been saved yet.
            Assert.Equal(new[] { ("Win with a full house", true), ("Turniere", true) }, missions.Missions.Select(row => (row.Description, row.Editable)));
            Assert.True(await logic.Save());

            var row = await ContestsSession.FindByName(server, name);
            Assert.Equal("Mission based", row.ContestType.Value);
            var parameters = await Stored(server, row.Guid);
            Assert.True(parameters.HideLeaderboard);
            var winStored = Assert.IsType<WinHandsAgainstCombinationMission>(parameters.Missions[0]);
            Assert.Equal(("game-names-omaha", "combination-full-house", 3, 2, 1m), (winStored.GameType.Value, winStored.Combination.Value, winStored.CombinationsNumber, winStored.MaxHitsPerParticipant, winStored.MissionPoints));
            // PocketCardsPaired stays false because only the suited flag was set.
            Assert.Equal((true, "A", "K", false, true), (winStored.PocketCardsCombination.CombinationMustIncludePocketCards, winStored.PocketCardsCombination.PocketCard1,
                winStored.PocketCardsCombination.PocketCard2, winStored.PocketCardsCombination.PocketCardsPaired, winStored.PocketCardsCombination.PocketCardsSuited));
            var tournamentsStored = Assert.IsType<PlayTournamentsMission>(parameters.Missions[1]);
            Assert.Equal((4, PlayTournamentsMissionPlayerMust.TakePlace, 2), (tournamentsStored.Tournaments, tournamentsStored.PlayerMust, tournamentsStored.PlayerMustNumber));
            Assert.Equal("ru", tournamentsStored.Names.Single().LanguageCode.Code);
        }

        [Fact]
        public async Task AStoredMissionIsEditedInItsWindowAndALockedOneIsPausedInsteadOfRemoved()
        {
            var server = await ContestsSession.Login();
            var logic = new TestContestSettingActionLogic(server);
            await logic.Edit(StoredId, ContestType.MissionBased, ContestSchedulePeriod.Weekly);
            var missions = Assert.IsType<MissionBasedViewModel>(logic.ViewModel.ParametersViewModel);
            Assert.True(missions.HideLeaderboard);
            // Tuple order is description, editable, paused, points: both stored missions are
            // locked, and the knock-out one starts paused.
            Assert.Equal(new[] { ("Play 100 hands", false, false, 10m), ("Knock out 5 players", false, true, 25m) },
                missions.Missions.Select(row => (row.Description, row.Editable, row.Paused, row.Points)));

            // A mission of an edited contest is locked, so the row action resumes it.
            missions.SelectedMission = missions.Missions[1];
            // The count stays at two, so the locked row is kept and only its paused flag changes.
            missions.ActionCommand.Execute(null);
            Assert.Equal(2, missions.Missions.Count);
            Assert.False(missions.Missions[1].Paused);
            // Points stay editable on a locked row; the stored mission later reads 15.
            missions.Missions[0].Points = 15m;

            // The locked mission opens with its own settings read-only; its names stay editable.
            var (window, bean) = MissionWindow(missions);
            // Passing the row's Editable value, false here, is what makes the details read-only.
            window.Edit(missions.Missions[0].Mission, missions.Missions[0].Editable, bean);
            Assert.False(window.IsCreateMode);
            var playHands = Assert.IsType<PlayHandsMissionViewModel>(window.DetailsViewModel);
            Assert.True(playHands.IsReadOnly && playHands.PokerTablesFilterViewModel.IsReadOnly);
            Assert.Equal((100, true), (playHands.HandsNumber, playHands.MustBeRaked));
            window.Names.First().Name = "Play 200 hands";
            window.SaveCommand.Execute(null);
            // Exactly one play-hands row exists and it shows the new name, so saving the window
            // updated the row in place instead of adding another.
            Assert.Equal("Play 200 hands", Assert.Single(missions.Missions, row => row.Mission is PlayHandsMission).Description);

            Assert.True(await logic.Save());
            var stored = await Stored(server, StoredId);
            Assert.Equal(new[] { ("Play 200 hands", false, 15m), ("Knock out 5 players", false, 25m) },
                stored.Missions.Select(mission => (mission.Names.Single().Name, mission.Paused, mission.MissionPoints)));
            // Fields never touched in the editor, five kick-outs and max hits 2, survive the round
            // trip.
            Assert.Equal((5, 2), (((KickPlayersMission)stored.Missions[1]).Kickouts, stored.Missions[1].MaxHitsPerParticipant));
        }

        /// <summary>
        /// Answers the removal question as the test says.
        /// </summary>
        private class AnsweringDialogService : DialogService
        {
            /// <summary>
            /// False by default, so the first removal question in the test is declined.
            /// </summary>
            public bool Answer { get; set; }

            public override bool ShowQuestionMessage(string message, string caption) => Answer;
        }

        [Fact]
        public async Task AnEditableMissionIsRemovedOnlyWhenConfirmedAndTheListMayNotBeEmpty()
        {
            var server = await ContestsSession.Login();
            var sessionData = SessionDataCache.Instance[server];
            var dialog = new AnsweringDialogService();
            var missions = new MissionBasedViewModel(new AccessRuleSingleSelectionViewModel(new PlayerAccessRuleNavigationService(server, new BLBaseGUID[0], null)),
                null, new DevExpress.Mvvm.Messenger(), dialog, sessionData);
            // Init runs with a Clone bean. The mission set next then shows as editable, so the row
            // action below asks before removing it instead of resuming it.
            missions.Init(new ContestSettingBean
            {
                OperationType = OperationType.Clone,
                MissionBasedContestBean = new MissionBasedContestBean { InstantPrizeBonusSettingsBean = new ServiceManager.Reports.Reports.Global.Promotions.Common.BonusSettingsBean() }
            });
            // The row description is the English name even though the German one comes first.
            var mission = new PlayHandsMission(new[] { new MissionName(new LanguageCode("de"), "Hände"), new MissionName(new LanguageCode("en"), "Play 5 hands") }, 5);
            missions.SetParameters(new MissionBasedContestSettingParameters(false, new[] { mission }));
            Assert.Equal(("Play 5 hands", true), (missions.Missions.Single().Description, missions.Missions.Single().Editable));

            missions.SelectedMission = missions.Missions.Single();
            // Answer is still false, so the question is declined and the row stays.
            missions.ActionCommand.Execute(null);
            Assert.Single(missions.Missions);
            dialog.Answer = true;
            missions.ActionCommand.Execute(null);
            Assert.Empty(missions.Missions);
            // A mission-based contest with an empty list fails validation.
            Assert.False(missions.Validate());
        }

        [Fact]
        public void MissionEditorsKeepTheirRules()
        {
            // Play hands: turning bets off clears the all-streets rule, a streak forces one session,
            // and dropping the win requirement drops the streak and the tables hint.
            var filter = new PokerTablesFilterViewModel(new AccessRuleSingleSelectionViewModel(new PlayerAccessRuleNavigationService(null, new BLBaseGUID[0], null)));
            // The initializer sets properties in the written order, so PlayerWin is on before
            // HandsMustBeWinInRow is set.
            var playHands = new PlayHandsMissionViewModel(filter)
            {
                PlaceBetOrPostBlinds = true,
                PlayerMustPlaceBetOnAllStreets = true,
                PlayerWin = true,
                HandsMustBeWinInRow = true
            };
            // Turning on the winning streak forced SingleSession on and showed the tables hint.
            Assert.True(playHands.SingleSession && filter.HintVisibility);
            playHands.PlaceBetOrPostBlinds = false;
            playHands.PlayerWin = false;
            Assert.False(playHands.PlayerMustPlaceBetOnAllStreets || playHands.HandsMustBeWinInRow || filter.HintVisibility);
            // SingleSession stays on after the streak is dropped; only the streak, the all-streets
            // rule and the hint are cleared.
            Assert.True(playHands.SingleSession);

            // Play tournaments: the place counts only for "take place" and "reach top"; without a
            // condition none is saved.
            var tournaments = new PlayTournamentsMissionDetailsViewModel(
                new AccessRuleSingleSelectionViewModel(new PlayerAccessRuleNavigationService(null, new BLBaseGUID[0], null)), null, null)
            {
                Tournaments = 3,
                PlayerMustEnabled = true,
                SelectedPlayerMust = PlayTournamentsMissionPlayerMust.ReachPrizes
            };
            // ReachPrizes needs no place, so the editor validates without one.
            Assert.True(tournaments.Validate());
            tournaments.SelectedPlayerMust = PlayTournamentsMissionPlayerMust.ReachTop;
            // Place is never set here, so ReachTop fails validation.
            Assert.False(tournaments.Validate());
            var details = (IMissionDetailsViewModel)tournaments;
            // Builds a mission from the current state with no names. SaveMission later writes the
            // view model's state into that same instance.
            var mission = (PlayTournamentsMission)details.CreateMission(new MissionName[0]);
            tournaments.PlayerMustEnabled = false;
            details.SaveMission(mission);
            // With the condition switched off, PlayerMust is null and the number 0, even though
            // ReachTop is still selected.
            Assert.Null(mission.PlayerMust);
            Assert.Equal(0, mission.PlayerMustNumber);

            // Missions refuse zero counts; a clone starts unpaused.
            Assert.ThrowsAny<Exception>(() => new KickPlayersMission(new MissionName[0], 0));
            var paused = new KickPlayersMission(new MissionName[0], 1) { Paused = true };
            var parameters = new MissionBasedContestSettingParameters(false, new[] { paused });
            // The paused flag is cleared on the listed missions while the original instance keeps
            // it, so the cloned list no longer holds that object.
            parameters.CloneMissions();
            Assert.False(parameters.Missions.Single().Paused);
            Assert.True(paused.Paused);
        }
    }
}
