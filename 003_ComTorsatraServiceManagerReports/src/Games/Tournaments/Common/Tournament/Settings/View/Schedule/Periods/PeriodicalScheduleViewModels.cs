/*
 * Edits repeating schedules: a shared generic base handles the start times of day, defaults,
 * loading, saving and the first-start part, and four kinds add their own recurrence fields through
 * abstract hooks. StartTimes is free text in "HH:mm" form. It is parsed on write and on
 * validation, and written into the schedule only while it reads well. ShowStart writes the current
 * edits into the schedule before it builds or refreshes the first-start part. That part is rebuilt
 * only when the schedule object itself changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule.Timeline;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Disable;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using NodaTime;
using NodaTime.Extensions;
using NodaTime.Text;
using TypeDayOfMonthKind = Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule.TypeDayOfMonth;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Periods
{
    /// <summary>
    /// A schedule that repeats: its start times of day, its first start date (with the nearest start)
    /// and, through the shared disable part, when it stops.
    /// </summary>
    internal abstract class PeriodicalScheduleViewModel<TSchedule> : ScheduleViewModel
        where TSchedule : BLBasePeriodicalSchedule
    {
        /// <summary>
        /// Invariant culture with two-digit hours and minutes, used both to show and to read
        /// StartTimes.
        /// </summary>
        private static readonly LocalTimePattern timePattern = LocalTimePattern.CreateWithInvariantCulture("HH:mm");

        private readonly IMessenger messenger;
        private readonly ScheduleTimelineRepository repository;
        /// <summary>
        /// Makes an empty schedule of the concrete kind for SetDefault.
        /// </summary>
        private readonly Func<TSchedule> createSchedule;

        private string startTimes;
        /// <summary>
        /// The schedule that the current StartDateTimeViewModel was made for, compared by reference
        /// in ShowStart.
        /// </summary>
        private BLBaseSchedule shownSchedule;
        private PeriodicalStartDateTimeViewModel startDateTimeViewModel;

        protected PeriodicalScheduleViewModel(IMessenger messenger, DisableScheduleViewModel disableViewModel,
            ScheduleTimelineRepository repository, Func<TSchedule> createSchedule)
            : base(messenger)
        {
            this.messenger = messenger;
            this.repository = repository;
            this.createSchedule = createSchedule;
            DisableViewModel = disableViewModel;
        }

        public DisableScheduleViewModel DisableViewModel { get; }

        public TSchedule PeriodicalSchedule => (TSchedule)Schedule;

        /// <summary>
        /// The start times of day, "HH:mm" separated by commas.
        /// </summary>
        public string StartTimes
        {
            get { return startTimes; }
            set { SetPropertyValue(ref startTimes, value); }
        }

        /// <summary>
        /// The first start date and the nearest start; made for the schedule once it is shown.
        /// </summary>
        public PeriodicalStartDateTimeViewModel StartDateTimeViewModel
        {
            get { return startDateTimeViewModel; }
            private set { SetPropertyValue(ref startDateTimeViewModel, value); }
        }

        public override void SetDefault()
        {
            var schedule = createSchedule();
            // The time zone of the schedule shown before is kept; the first start date is today's
            // UTC date, and the only start time is 12:00.
            schedule.TimeZone = Schedule?.TimeZone;
            schedule.StartDate = SystemClock.Instance.GetCurrentInstant().InUtc().Date;
            schedule.StartTimes = new List<LocalTime> { new LocalTime(12, 0) };
            Schedule = schedule;
            StartTimes = FormatTimes(schedule.StartTimes);
            SetKindDefault();
        }

        public override void Init(BLBaseTournamentSetting tournamentSetting)
        {
            // A setting with another schedule kind leaves this model untouched.
            if (!(tournamentSetting.Schedule is TSchedule schedule))
            {
                return;
            }

            Schedule = schedule;
            StartTimes = FormatTimes(schedule.StartTimes);
            InitKind(schedule);
        }

        public override void Save()
        {
            // Writes the edited values first, so the setting receives them.
            WriteSchedule();
            tournamentSetting.Schedule = Schedule;
        }

        /// <summary>
        /// Writes the edited values into the schedule; the start times only while they read well.
        /// </summary>
        public void WriteSchedule()
        {
            // Text that cannot be read, or holds no times, leaves the schedule's previous start
            // times in place. For example, "18:00, 9.30" fails, so the stored times stay. The
            // kind's fields are saved either way.
            if (TryParseTimes(StartTimes, out var times) && times.Count > 0)
            {
                PeriodicalSchedule.StartTimes = times.OrderBy(time => time).ToList();
            }

            SaveKind(PeriodicalSchedule);
        }

        /// <summary>
        /// Makes the first-start part for the current schedule (once per schedule), or asks it for
        /// the nearest start again.
        /// </summary>
        public void ShowStart()
        {
            WriteSchedule();
            // A new schedule from SetDefault or Init gets a new start part; the same schedule
            // reuses the one it already has.
            if (StartDateTimeViewModel == null || shownSchedule != Schedule)
            {
                shownSchedule = Schedule;
                StartDateTimeViewModel = new PeriodicalStartDateTimeViewModel(messenger, DisableViewModel, PeriodicalSchedule, repository)
                {
                    IsReadOnly = IsReadOnly
                };
                return;
            }

            // The setter asks the server for the nearest start of the schedule as it is now.
            StartDateTimeViewModel.StartDate = StartDateTimeViewModel.StartDate;
        }

        /// <summary>
        /// Each kind fills its own fields: SetKindDefault runs after SetDefault has made the
        /// schedule, InitKind after Init has taken a stored one, and SaveKind from WriteSchedule.
        /// </summary>
        protected abstract void SetKindDefault();

        protected abstract void InitKind(TSchedule schedule);

        protected abstract void SaveKind(TSchedule schedule);

        /// <summary>
        /// Called for every property name other than StartTimes.
        /// </summary>
        protected abstract IEnumerable<ValidationError> ValidateKind(string propertyName);

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(StartTimes))
            {
                // A text that cannot be read and an empty list each give one error; a valid list
                // gives null.
                if (!TryParseTimes(StartTimes, out var times))
                {
                    return new[] { new ValidationError("Start times must be given as HH:mm, separated by commas") };
                }

                if (times.Count == 0)
                {
                    return new[] { new ValidationError("At least one start time must be set") };
                }

                return null;
            }

            return ValidateKind(propertyName);
        }

        private static string FormatTimes(IEnumerable<LocalTime> times)
        {
            // Times are sorted before joining: 18:00 and 09:30 give "09:30, 18:00".
            return string.Join(", ", times.OrderBy(time => time).Select(time => timePattern.Format(time)));
        }

        private static bool TryParseTimes(string text, out IList<LocalTime> times)
        {
            // Null text gives an empty list and success; the caller then reports the missing
            // times.
            times = new List<LocalTime>();
            // Commas and semicolons both separate times; blank pieces are dropped.
            foreach (var part in (text ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                                                       .Select(part => part.Trim()).Where(part => part.Length > 0))
            {
                var result = timePattern.Parse(part);
                if (!result.Success)
                {
                    // One piece that cannot be read fails the whole text and leaves times only
                    // partly filled.
                    return false;
                }

                // Duplicates are kept once: "12:00; 18:30, 12:00" gives 12:00 and 18:30.
                if (!times.Contains(result.Value))
                {
                    times.Add(result.Value);
                }
            }

            return true;
        }

        /// <summary>
        /// Check items for the ISO days of the week (1 is Monday).
        /// </summary>
        protected static ObservableCollection<ItemViewModel<int>> CreateWeekdayItems()
        {
            // Keys stay ISO numbers. The cast to IsoDayOfWeek and ToDayOfWeek only pick the
            // invariant English day name, so 7 shows as Sunday.
            return new ObservableCollection<ItemViewModel<int>>(Enumerable.Range(1, 7).Select(day =>
                new ItemViewModel<int>(day, DateTimeFormatInfo.InvariantInfo.GetDayName(((IsoDayOfWeek)day).ToDayOfWeek()))));
        }
    }

    /// <summary>
    /// Starts every given hours and minutes from each start time.
    /// </summary>
    internal class HourlyScheduleViewModel : PeriodicalScheduleViewModel<BLHourlySchedule>
    {
        private int everyHours;
        private int everyMinutes;

        public HourlyScheduleViewModel(IMessenger messenger, DisableScheduleViewModel disableViewModel, ScheduleTimelineRepository repository, IServer server)
            : base(messenger, disableViewModel, repository, () => new BLHourlySchedule(server))
        {
        }

        public override string Caption => "Hourly";

        public int EveryHours
        {
            get { return everyHours; }
            set { SetPropertyValue(ref everyHours, value); }
        }

        public int EveryMinutes
        {
            get { return everyMinutes; }
            set { SetPropertyValue(ref everyMinutes, value); }
        }

        protected override void SetKindDefault()
        {
            // By default a start follows every hour.
            EveryHours = 1;
            EveryMinutes = 0;
        }

        protected override void InitKind(BLHourlySchedule schedule)
        {
            // The cast truncates the total hours, and Minutes is the minute part. 90 minutes gives
            // 1 and 30; 25 hours 30 minutes gives 25 and 30.
            EveryHours = (int)schedule.EveryTime.TotalHours;
            EveryMinutes = schedule.EveryTime.Minutes;
        }

        protected override void SaveKind(BLHourlySchedule schedule)
        {
            // 60L keeps the product in long: 2 hours 15 minutes gives 135 minutes.
            schedule.EveryTime = Duration.FromMinutes(EveryHours * 60L + EveryMinutes);
        }

        protected override IEnumerable<ValidationError> ValidateKind(string propertyName)
        {
            // Runs only under EveryMinutes but checks both fields. 0 h 0 min fails, 0 h 45 min
            // passes and 1 h 60 min fails.
            if (propertyName == nameof(EveryMinutes) && (EveryHours < 0 || EveryMinutes < 0 || EveryMinutes > 59 || EveryHours * 60 + EveryMinutes <= 0))
            {
                yield return new ValidationError("The interval must be positive, with 0-59 minutes");
            }
        }
    }

    /// <summary>
    /// Starts every given days, or on weekdays, or on weekends.
    /// </summary>
    internal class DailyScheduleViewModel : PeriodicalScheduleViewModel<BLDailySchedule>
    {
        private int everyDay;
        private bool everyWeekdays;
        private bool everyWeekend;

        public DailyScheduleViewModel(IMessenger messenger, DisableScheduleViewModel disableViewModel, ScheduleTimelineRepository repository, IServer server)
            : base(messenger, disableViewModel, repository, () => new BLDailySchedule(server))
        {
        }

        public override string Caption => "Daily";

        public int EveryDay
        {
            get { return everyDay; }
            set { SetPropertyValue(ref everyDay, value); }
        }

        public bool EveryWeekdays
        {
            get { return everyWeekdays; }
            set { SetPropertyValue(ref everyWeekdays, value); }
        }

        public bool EveryWeekend
        {
            get { return everyWeekend; }
            set { SetPropertyValue(ref everyWeekend, value); }
        }

        protected override void SetKindDefault()
        {
            // By default the schedule starts every day, with neither weekdays nor weekends set.
            EveryDay = 1;
            EveryWeekdays = false;
            EveryWeekend = false;
        }

        protected override void InitKind(BLDailySchedule schedule)
        {
            EveryDay = schedule.EveryDay;
            EveryWeekdays = schedule.EveryWeekdays;
            EveryWeekend = schedule.EveryWeekend;
        }

        protected override void SaveKind(BLDailySchedule schedule)
        {
            schedule.EveryDay = EveryDay;
            schedule.EveryWeekdays = EveryWeekdays;
            schedule.EveryWeekend = EveryWeekend;
        }

        protected override IEnumerable<ValidationError> ValidateKind(string propertyName)
        {
            // Runs only under EveryDay. A negative value always fails, and 0 days passes only
            // while weekdays or weekends is checked.
            if (propertyName == nameof(EveryDay) && (EveryDay < 0 || EveryDay == 0 && !EveryWeekdays && !EveryWeekend))
            {
                yield return new ValidationError("Choose every N days, weekdays or weekends");
            }
        }
    }

    /// <summary>
    /// Starts on the chosen days of every given weeks.
    /// </summary>
    internal class WeeklyScheduleViewModel : PeriodicalScheduleViewModel<BLWeeklySchedule>
    {
        private int everyWeeks;

        public WeeklyScheduleViewModel(IMessenger messenger, DisableScheduleViewModel disableViewModel, ScheduleTimelineRepository repository, IServer server)
            : base(messenger, disableViewModel, repository, () => new BLWeeklySchedule(server))
        {
            // Made once; defaults and Init only change which items are selected.
            DaysOfWeek = CreateWeekdayItems();
        }

        public override string Caption => "Weekly";

        public int EveryWeeks
        {
            get { return everyWeeks; }
            set { SetPropertyValue(ref everyWeeks, value); }
        }

        public ObservableCollection<ItemViewModel<int>> DaysOfWeek { get; }

        protected override void SetKindDefault()
        {
            EveryWeeks = 1;
            foreach (var day in DaysOfWeek)
            {
                // Only Monday is selected by default.
                day.IsSelected = day.Key == (int)IsoDayOfWeek.Monday;
            }
        }

        protected override void InitKind(BLWeeklySchedule schedule)
        {
            EveryWeeks = schedule.EveryWeeks;
            foreach (var day in DaysOfWeek)
            {
                // The selection follows the ISO day numbers stored in the schedule.
                day.IsSelected = schedule.DaysOfWeek.Contains(day.Key);
            }
        }

        protected override void SaveKind(BLWeeklySchedule schedule)
        {
            schedule.EveryWeeks = EveryWeeks;
            // Saves the ISO numbers of the checked days in Monday-to-Sunday order.
            schedule.DaysOfWeek = DaysOfWeek.Where(day => day.IsSelected).Select(day => day.Key).ToList();
        }

        protected override IEnumerable<ValidationError> ValidateKind(string propertyName)
        {
            // Each check runs only under its own property name.
            if (propertyName == nameof(EveryWeeks) && EveryWeeks <= 0)
            {
                yield return new ValidationError("Must be positive");
            }

            if (propertyName == nameof(DaysOfWeek) && !DaysOfWeek.Any(day => day.IsSelected))
            {
                yield return new ValidationError("At least one day of the week must be chosen");
            }
        }
    }

    /// <summary>
    /// Starts in the chosen months on a day of the month, or on a weekday of a week of the month.
    /// </summary>
    internal class MonthlyScheduleViewModel : PeriodicalScheduleViewModel<BLMonthlySchedule>
    {
        private bool isDayOfMonth;
        private int dayOfMonth;
        private TypeDayOfMonthKind? typeDayOfMonth;
        private int weekdayOfMonth;

        public MonthlyScheduleViewModel(IMessenger messenger, DisableScheduleViewModel disableViewModel, ScheduleTimelineRepository repository, IServer server)
            : base(messenger, disableViewModel, repository, () => new BLMonthlySchedule(server))
        {
            // Keys are month numbers 1 to 12, with invariant English month names.
            Months = new ObservableCollection<ItemViewModel<int>>(Enumerable.Range(1, 12).Select(month =>
                new ItemViewModel<int>(month, DateTimeFormatInfo.InvariantInfo.GetMonthName(month))));
            Weekdays = CreateWeekdayItems();
            // Lists every value of the enum for the week choice of the weekday form.
            TypeDayOfMonthList = Enum.GetValues(typeof(TypeDayOfMonthKind)).Cast<TypeDayOfMonthKind>().ToList();
        }

        public override string Caption => "Monthly";

        public ObservableCollection<ItemViewModel<int>> Months { get; }

        public ObservableCollection<ItemViewModel<int>> Weekdays { get; }

        public IReadOnlyList<TypeDayOfMonthKind> TypeDayOfMonthList { get; }

        /// <summary>
        /// True: a day of the month; false: a weekday of a week of the month.
        /// </summary>
        public bool IsDayOfMonth
        {
            get { return isDayOfMonth; }
            set { SetPropertyValue(ref isDayOfMonth, value); }
        }

        public int DayOfMonth
        {
            get { return dayOfMonth; }
            set { SetPropertyValue(ref dayOfMonth, value); }
        }

        public TypeDayOfMonthKind? TypeDayOfMonth
        {
            get { return typeDayOfMonth; }
            set { SetPropertyValue(ref typeDayOfMonth, value); }
        }

        /// <summary>
        /// The ISO weekday (1 is Monday).
        /// </summary>
        public int WeekdayOfMonth
        {
            get { return weekdayOfMonth; }
            set { SetPropertyValue(ref weekdayOfMonth, value); }
        }

        protected override void SetKindDefault()
        {
            // The default is day 1 of every month; the weekday form is preset to the first Monday.
            IsDayOfMonth = true;
            DayOfMonth = 1;
            TypeDayOfMonth = TypeDayOfMonthKind.First;
            WeekdayOfMonth = (int)IsoDayOfWeek.Monday;
            foreach (var month in Months)
            {
                month.IsSelected = true;
            }
        }

        protected override void InitKind(BLMonthlySchedule schedule)
        {
            // A stored DayOfMonth of 0 or less means the weekday form; DayOfMonth then shows 1.
            IsDayOfMonth = schedule.DayOfMonth > 0;
            DayOfMonth = IsDayOfMonth ? schedule.DayOfMonth : 1;
            // The week type and weekday are read as stored, whichever form is active.
            TypeDayOfMonth = schedule.TypeDayOfMonth;
            WeekdayOfMonth = schedule.WeekdayOfMonth;
            foreach (var month in Months)
            {
                month.IsSelected = schedule.MonthOfYear.Contains(month.Key);
            }
        }

        protected override void SaveKind(BLMonthlySchedule schedule)
        {
            // A day of the month leaves the weekday form empty, and the other way round.
            schedule.DayOfMonth = IsDayOfMonth ? DayOfMonth : 0;
            // The day form clears the week type and weekday; the weekday form sets DayOfMonth to
            // 0, which InitKind reads back as the weekday form.
            schedule.TypeDayOfMonth = IsDayOfMonth ? null : TypeDayOfMonth;
            schedule.WeekdayOfMonth = IsDayOfMonth ? 0 : WeekdayOfMonth;
            // Only the checked months are saved, in January-to-December order.
            schedule.MonthOfYear = Months.Where(month => month.IsSelected).Select(month => month.Key).ToList();
        }

        protected override IEnumerable<ValidationError> ValidateKind(string propertyName)
        {
            // Checked only in the day-of-month form.
            if (propertyName == nameof(DayOfMonth) && IsDayOfMonth && (DayOfMonth < 1 || DayOfMonth > 31))
            {
                yield return new ValidationError("The day of the month must be from 1 to 31");
            }

            // The weekday form needs a week type and an ISO weekday from 1 to 7.
            if (propertyName == nameof(TypeDayOfMonth) && !IsDayOfMonth && (TypeDayOfMonth == null || WeekdayOfMonth < 1 || WeekdayOfMonth > 7))
            {
                yield return new ValidationError("Choose the week and the day of the week");
            }

            if (propertyName == nameof(Months) && !Months.Any(month => month.IsSelected))
            {
                yield return new ValidationError("At least one month must be chosen");
            }
        }
    }
}
