/*
 * Drives the schedule tab of the regular tournament editor end to end. Open logs in to a fresh
 * server, enables poker tournaments and creates a payout table, then builds the action logic that
 * makes create and edit view models. Tests fill the schedule kinds, the stop and the reminder,
 * save through Save, and reopen the saved setting in an edit view model to compare. Some values
 * fill in asynchronously, so WaitFor and a polling loop wait up to about five seconds for them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Periods;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Periods;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.ReportsBase;

using NodaTime;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Tournaments
{
    /// <summary>
    /// The schedule tab of the regular tournament editor, as the editor's action logic builds
    /// it, against a server stand-in of its own.
    /// </summary>
    public class ScheduleTabTests
    {
        /// <summary>
        /// Each call gives a separate server, so no test sees settings saved by another.
        /// </summary>
        private static async Task<TournamentSettingActionLogic> Open()
        {
            var server = await ReportsSession.LoginToOwnServer();
            FeatureManager.Instance.AddFeature(FeatureKeys.POKER_TOURNAMENTS, new BLFeatureConfigItem("POKER_TOURNAMENTS", null), server);
            await new PokerPayoutTableRepository(server).CreatePayoutTable(
                new BLFloatPayoutTable("Schedule table", BLFloatPayoutTable.GetDefaultColumns(), null));
            return new TournamentSettingActionLogic(server, TourneyTypes.Regular);
        }

        /// <summary>
        /// Polls every 50 ms, up to 100 times (about five seconds), and returns the last value
        /// read, which may still be null.
        /// </summary>
        private static async Task<T> WaitFor<T>(Func<T> value) where T : class
        {
            for (var wait = 0; value() == null && wait < 100; wait++)
            {
                await Task.Delay(50);
            }

            return value();
        }

        /// <summary>
        /// Fills buy-in, guaranteed prize, name and game so the whole editor validates, then saves
        /// and waits for the Saved event.
        /// </summary>
        private static async Task Save(TournamentSettingViewModel viewModel)
        {
            var general = viewModel.TournamentSettingGeneralViewModel;
            general.BuyInViewModel.BuyIn = 10m;
            // The command runs after BuyIn is set, so it acts on the new value.
            general.BuyInViewModel.BuyInChangedCommand.Execute(null);
            general.GuaranteedPrizeViewModel.GuaranteedPrize = 1000m;
            TournamentsTests.NameAndGame(viewModel, "Scheduled " + Guid.NewGuid());
            Assert.True(viewModel.Validate());
            var saved = new TaskCompletionSource<bool>();
            // The handler is attached before the command runs, so a result raised during Execute
            // is not lost.
            viewModel.Saved += ok => saved.TrySetResult(ok);
            viewModel.SaveCommand.Execute(null);
            // If the ten-second delay finishes first, the test fails instead of hanging.
            Assert.Same(saved.Task, await Task.WhenAny(saved.Task, Task.Delay(10000)));
            Assert.True(await saved.Task);
        }

        [Fact]
        public async Task AWeeklyScheduleWithItsStopAndReminderIsSavedWithTheSettingAndComesBack()
        {
            var logic = await Open();
            var create = await logic.CreateViewModel(OperationType.Create, null, null);
            var tab = create.ScheduleViewModel;

            // A new setting repeats daily in the first zone offered, and shows its nearest start.
            var daily = Assert.IsType<DailyScheduleViewModel>(tab.SelectedScheduleViewModel);
            Assert.True(daily.Selected);
            Assert.NotNull(daily.Schedule.TimeZone);
            // The nearest start fills in later, hence the wait.
            Assert.StartsWith("Nearest ", await WaitFor(() => daily.StartDateTimeViewModel.Nearest));

            var weekly = tab.ScheduleViewModels.OfType<WeeklyScheduleViewModel>().Single();
            tab.SelectedScheduleViewModel = weekly;
            // Selecting a kind deselects the one chosen before.
            Assert.True(weekly.Selected && !daily.Selected);
            // The times are entered out of order; the saved schedule holds them sorted, 09:30 then
            // 18:00.
            weekly.StartTimes = "18:00, 09:30";
            weekly.EveryWeeks = 2;
            foreach (var day in weekly.DaysOfWeek)
            {
                // Keys 2 and 4 are the days the reopened timeline later checks as Tuesday and
                // Thursday.
                day.IsSelected = day.Key == 2 || day.Key == 4;
            }

            weekly.ValueChangedCommand.Execute(null);
            // Switching the stop from never to a start limit of 5, and the reminder to 2 hours,
            // gives RemindParticipantsPeriod of two hours once saved.
            tab.DisableViewModel.IsNever = false;
            tab.DisableViewModel.IsMaxStarts = true;
            tab.DisableViewModel.MaxStarts = 5;
            tab.NotifyParticipantsViewModel.NotifyParticipants = true;
            tab.NotifyParticipantsViewModel.NotifyParticipantsPeriodValue = 2;
            tab.NotifyParticipantsViewModel.NotifyParticipantsPeriodType = PeriodType.Hour;
            await Save(create);

            var schedule = Assert.IsType<BLWeeklySchedule>(create.Setting.Schedule);
            Assert.Equal(new[] { new LocalTime(9, 30), new LocalTime(18, 0) }, schedule.StartTimes);
            Assert.Equal(TimeSpan.FromHours(2), create.Setting.RemindParticipantsPeriod);

            var edit = await logic.CreateViewModel(OperationType.Edit, "Virgin", create.Setting.Guid);
            var reopened = Assert.IsType<WeeklyScheduleViewModel>(edit.ScheduleViewModel.SelectedScheduleViewModel);
            Assert.Equal("09:30, 18:00", reopened.StartTimes);
            Assert.Equal(2, reopened.EveryWeeks);
            Assert.Equal(new[] { 2, 4 }, reopened.DaysOfWeek.Where(day => day.IsSelected).Select(day => day.Key));
            Assert.True(edit.ScheduleViewModel.DisableViewModel.IsMaxStarts);
            // With the limit of 5 and nothing started yet, the stop reports five starts left.
            Assert.Equal("(5 left)", edit.ScheduleViewModel.DisableViewModel.StartsLeft);
            Assert.True(edit.ScheduleViewModel.NotifyParticipantsViewModel.NotifyParticipants);
            Assert.Equal(PeriodType.Hour, edit.ScheduleViewModel.NotifyParticipantsViewModel.NotifyParticipantsPeriodType);

            // The stored schedule's coming starts are loaded, on Tuesdays and Thursdays only.
            var timeline = edit.ScheduleViewModel.TimelineViewModel;
            // The timeline loads its starts asynchronously; this waits until at least one appears
            // or about five seconds pass.
            for (var wait = 0; timeline.Starts.Count == 0 && wait < 100; wait++)
            {
                await Task.Delay(50);
            }

            // The limit of 5 caps the loaded starts.
            Assert.InRange(timeline.Starts.Count, 1, 5);
            Assert.All(timeline.Starts, start => Assert.Contains(start.DayOfWeek, new[] { IsoDayOfWeek.Tuesday, IsoDayOfWeek.Thursday }));
            // Loading with a setting id fills the active and completed tournament lists for that
            // setting.
            await timeline.Load(schedule, new BLBaseGUID("setting-sunday"));
            Assert.Equal("Sunday Million", timeline.ActiveTournaments.Single().Caption);
            Assert.Equal("Sunday Warm-up", timeline.CompletedTournaments.Single().Caption);
        }

        [Fact]
        public async Task SingleStartsAreKeptAndTheGeneralPartIsToldTheScheduleStartsOnce()
        {
            var logic = await Open();
            var create = await logic.CreateViewModel(OperationType.Create, null, null);
            var once = create.ScheduleViewModel.ScheduleViewModels.OfType<OnceScheduleViewModel>().Single();
            Assert.False(create.TournamentSettingGeneralViewModel.PasswordViewModel.IsOnceType);
            create.ScheduleViewModel.SelectedScheduleViewModel = once;
            // The password part follows the chosen kind, and the stop is hidden for a one-off
            // schedule.
            Assert.True(create.TournamentSettingGeneralViewModel.PasswordViewModel.IsOnceType);
            Assert.False(create.ScheduleViewModel.DisableViewModel.Visible);

            // No start, then a past start, is refused; a coming start is kept.
            Assert.False(create.ScheduleViewModel.Validate());
            // A past start is taken into the list, yet validation fails. It is removed before the
            // coming start is added.
            once.NewStart = DateTime.UtcNow.AddDays(-1);
            once.AddStartCommand.Execute(null);
            Assert.False(create.ScheduleViewModel.Validate());
            once.RemoveStartCommand.Execute(once.StartDates.Single());
            // The start is three days ahead at 20:00; the reopened editor returns exactly this
            // DateTime.
            var start = DateTime.UtcNow.Date.AddDays(3).AddHours(20);
            once.NewStart = start;
            once.AddStartCommand.Execute(null);
            await Save(create);

            var edit = await logic.CreateViewModel(OperationType.Edit, "Virgin", create.Setting.Guid);
            var reopened = Assert.IsType<OnceScheduleViewModel>(edit.ScheduleViewModel.SelectedScheduleViewModel);
            Assert.Equal(start, reopened.StartDates.Single());
        }

        [Fact]
        public async Task EachKindRefusesWhatCannotStartAndASettingWithAWrongScheduleIsNotSaved()
        {
            var logic = await Open();
            var create = await logic.CreateViewModel(OperationType.Create, null, null);
            var tab = create.ScheduleViewModel;
            // A fresh tab with its default daily schedule is valid.
            Assert.True(tab.Validate());

            var daily = (DailyScheduleViewModel)tab.SelectedScheduleViewModel;
            // An hour of 25 and a blank entry are both refused.
            daily.StartTimes = "25:00";
            Assert.False(daily.Validate());
            daily.StartTimes = " ";
            Assert.False(daily.Validate());
            daily.StartTimes = "10:00";
            // An interval of 0 days is refused, but turning on EveryWeekend makes the daily
            // schedule valid again.
            daily.EveryDay = 0;
            Assert.False(daily.Validate());
            daily.EveryWeekend = true;
            Assert.True(daily.Validate());

            var hourly = tab.ScheduleViewModels.OfType<HourlyScheduleViewModel>().Single();
            // Both hours and minutes at zero is refused; 45 minutes is enough.
            hourly.EveryHours = 0;
            hourly.EveryMinutes = 0;
            Assert.False(hourly.Validate());
            hourly.EveryMinutes = 45;
            Assert.True(hourly.Validate());

            var monthly = tab.ScheduleViewModels.OfType<MonthlyScheduleViewModel>().Single();
            // Day 32 is refused. Switching to a weekday of the month (Last, weekday 5) passes
            // until every month is cleared.
            monthly.DayOfMonth = 32;
            Assert.False(monthly.Validate());
            monthly.IsDayOfMonth = false;
            monthly.TypeDayOfMonth = TypeDayOfMonth.Last;
            monthly.WeekdayOfMonth = 5;
            Assert.True(monthly.Validate());
            foreach (var month in monthly.Months)
            {
                month.IsSelected = false;
            }

            Assert.False(monthly.Validate());

            var weekly = tab.ScheduleViewModels.OfType<WeeklyScheduleViewModel>().Single();
            // The weekly kind starts with exactly one day chosen; clearing it leaves none, which
            // is refused.
            weekly.DaysOfWeek.Single(day => day.IsSelected).IsSelected = false;
            Assert.False(weekly.Validate());

            // The stop: a finish in the past, or no starts at all, is refused while the schedule repeats.
            var disable = tab.DisableViewModel;
            disable.IsNever = false;
            disable.IsFinishDate = true;
            disable.FinishDateTime = DateTime.UtcNow.AddDays(-2);
            Assert.False(tab.Validate());
            // A finish 400 days ahead is accepted.
            disable.FinishDateTime = DateTime.UtcNow.AddDays(400);
            Assert.True(tab.Validate());
            disable.IsFinishDate = false;
            disable.IsMaxStarts = true;
            // A limit of zero starts is refused; 3 is valid again.
            disable.MaxStarts = 0;
            Assert.False(tab.Validate());
            disable.MaxStarts = 3;

            // The reminder needs a period while it is on.
            tab.NotifyParticipantsViewModel.NotifyParticipants = true;
            tab.NotifyParticipantsViewModel.NotifyParticipantsPeriodValue = 0;
            Assert.False(tab.Validate());
            tab.NotifyParticipantsViewModel.NotifyParticipants = false;
            // With the reminder off its zero period no longer matters.
            Assert.True(tab.Validate());

            // The editor does not save while the schedule is wrong.
            create.TournamentSettingGeneralViewModel.BuyInViewModel.BuyIn = 10m;
            create.TournamentSettingGeneralViewModel.BuyInViewModel.BuyInChangedCommand.Execute(null);
            create.TournamentSettingGeneralViewModel.GuaranteedPrizeViewModel.GuaranteedPrize = 1000m;
            TournamentsTests.NameAndGame(create, "Wrong schedule");
            Assert.True(create.Validate());
            // Turning EveryWeekend off brings back the zero-day interval fault, so the editor no
            // longer validates.
            daily.EveryWeekend = false;
            Assert.False(create.Validate());
            create.SaveCommand.Execute(null);
            // The Guid stays null, showing that the save command saved nothing.
            Assert.Null(create.Setting.Guid);
        }
    }
}
