/*
 * Edits a schedule of one-off starts: a list of wall-clock times that the view adds to and removes
 * from. The list is held as DateTime for binding and as NodaTime LocalDateTime in the
 * BLOnceSchedule. Every add or remove revalidates the list, broadcasts it with its validity under
 * the Once tag, and then signals a value change. Save copies the list into the schedule and puts
 * the schedule into the tournament setting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using NodaTime;
using NodaTime.Extensions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Periods
{
    /// <summary>
    /// A schedule of single starts: a list of dates and times in the schedule's time zone.
    /// </summary>
    internal class OnceScheduleViewModel : ScheduleViewModel
    {
        private readonly IMessenger messenger;
        private readonly Func<BLOnceSchedule> createSchedule;

        private DateTime newStart;

        public OnceScheduleViewModel(IMessenger messenger, IServer server)
            : base(messenger)
        {
            this.messenger = messenger;
            // SetDefault builds a fresh schedule through this factory each time.
            createSchedule = () => new BLOnceSchedule(server);
            StartDates = new ObservableCollection<DateTime>();
            AddStartCommand = new DelegateCommand(OnAddStart);
            RemoveStartCommand = new DelegateCommand<DateTime>(OnRemoveStart);
        }

        public override string Caption => "Once";

        public ObservableCollection<DateTime> StartDates { get; }

        /// <summary>
        /// The start that AddStartCommand adds.
        /// </summary>
        public DateTime NewStart
        {
            get { return newStart; }
            set { SetPropertyValue(ref newStart, value); }
        }

        public ICommand AddStartCommand { get; }

        public ICommand RemoveStartCommand { get; }

        public override void SetDefault()
        {
            var schedule = createSchedule();
            // The time zone carries over from the schedule shown before, if there was one.
            schedule.TimeZone = Schedule?.TimeZone;
            schedule.StartDates = new List<LocalDateTime>();
            Schedule = schedule;
            // The next whole hour is offered as the new start. At 14:37 UTC that is 15:00 today;
            // at 23:10 UTC, AddHours(24) gives 00:00 the next day.
            StartDates.Clear();
            // A new start is offered at the next whole hour.
            NewStart = DateTime.UtcNow.Date.AddHours(DateTime.UtcNow.Hour + 1);
        }

        public override void Init(BLBaseTournamentSetting tournamentSetting)
        {
            // A setting whose schedule is another kind leaves this model unchanged.
            if (!(tournamentSetting.Schedule is BLOnceSchedule schedule))
            {
                return;
            }

            Schedule = schedule;
            StartDates.Clear();
            foreach (var start in schedule.StartDates.OrderBy(start => start))
            {
                // Stored starts are shown sorted, as DateTime values of unspecified kind.
                StartDates.Add(start.ToDateTimeUnspecified());
            }
        }

        public override void Save()
        {
            ((BLOnceSchedule)Schedule).StartDates = StartDates.Select(start => start.ToLocalDateTime()).ToList();
            // The schedule's own start list now matches the edited list, so the past-start check
            // below treats these starts as stored.
            tournamentSetting.Schedule = Schedule;
        }

        private void OnAddStart()
        {
            // Seconds and smaller parts are dropped so that starts compare at minute precision. An
            // equal start is not added twice, but the list is still revalidated and announced.
            var start = new DateTime(NewStart.Year, NewStart.Month, NewStart.Day, NewStart.Hour, NewStart.Minute, 0);
            if (!StartDates.Contains(start))
            {
                StartDates.Add(start);
            }

            OnStartsChanged();
        }

        private void OnRemoveStart(DateTime start)
        {
            StartDates.Remove(start);
            OnStartsChanged();
        }

        private void OnStartsChanged()
        {
            var isValid = Validate(nameof(StartDates));
            messenger.Send(new StartScheduleChangedMessage(StartDates.Select(start => start.ToLocalDateTime()).ToList(), isValid),
                SchedulePeriodTypes.Once);
            OnValueChanged();
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName != nameof(StartDates))
            {
                yield break;
            }

            if (StartDates.Count == 0)
            {
                yield return new ValidationError("At least one start must be set");
                yield break;
            }

            foreach (var start in StartDates.Select(start => start.ToLocalDateTime()))
            {
                // Strict mapping fails for a local time the zone skips or repeats at a clock
                // change. Only the first such error is reported.
                if (Schedule?.TimeZone != null && !start.TryInZoneStrictly(Schedule.TimeZone, out _, out var error))
                {
                    yield return new ValidationError(error);
                    yield break;
                }
            }

            // Starts already made (stored and in the past) may stay; a new past start may not.
            var now = SystemClock.Instance.GetCurrentInstant();
            // The schedule's list holds the starts as last loaded or saved, because Save
            // overwrites it. Starts in that list are exempt from the past check.
            var stored = ((BLOnceSchedule)Schedule)?.StartDates ?? new List<LocalDateTime>();
            if (Schedule?.TimeZone != null && StartDates.Select(start => start.ToLocalDateTime())
                    .Any(start => !stored.Contains(start) && start.InZoneLeniently(Schedule.TimeZone).ToInstant() <= now))
            {
                yield return new ValidationError("Starts must be later than the current moment");
            }
        }
    }
}
