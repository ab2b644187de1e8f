/*
 * Edits the start day of a periodical schedule and shows its next start time. Each StartDate
 * change writes the day into the shared schedule, asks ScheduleTimelineRepository for the next
 * start after now, and broadcasts a StartScheduleChangedMessage under the Periodical token for the
 * disable editor. When that editor reports a change, its settings are saved into the same schedule
 * and the next start is looked up again. If an enabled finish date comes before that start, an
 * empty TimelineChangedMessage is sent, which the disable editor turns into its timeline error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule.Timeline;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Disable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Timeline;
using Com.Torsatra.ServiceManager.Utils;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using NodaTime;
using NodaTime.Extensions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Periods
{
    internal class PeriodicalStartDateTimeViewModel : BaseValidateViewModel
    {
        private readonly IMessenger messenger;
        private readonly BLBasePeriodicalSchedule schedule;
        private readonly ScheduleTimelineRepository repository;

        private DateTime startDate;
        /// <summary>
        /// Local time of the next start in the schedule's zone. It stays DateTime.MinValue until a
        /// lookup succeeds, so the finish check cannot fire before then.
        /// </summary>
        private DateTime nearestDate;
        private string nearest;

        public PeriodicalStartDateTimeViewModel(
            IMessenger messenger,
            DisableScheduleViewModel disableViewModel,
            BLBasePeriodicalSchedule schedule,
            ScheduleTimelineRepository repository)
        {
            this.messenger = messenger;
            this.schedule = schedule;
            this.repository = repository;

            DisableViewModel = disableViewModel;
            // This assignment goes through the setter, so construction already truncates the
            // schedule's start, starts a nearest lookup and sends a start message. All of this
            // happens before the finish handler is registered below.
            StartDate = schedule.StartDate.ToDateTimeUnspecified();
            StartInfo = schedule.ToString("m", null);

            this.messenger.Register<DisableScheduleChangedMessage>(this, OnFinishdateChanged);
        }

        public string StartInfo { get; }
        public string Nearest
        {
            get { return nearest; }
            private set
            {
                SetPropertyValue(ref nearest, value);
            }
        }

        public DateTimeZone TimeZone
        {
            get { return schedule.TimeZone; }
        }

        public DateTime StartDate
        {
            get { return startDate; }
            set
            {
                // Keeps only the day, so a pick at 14:30 stores midnight. The steps after this
                // line run even when the value did not change.
                SetPropertyValue(ref startDate, value.Date);
                schedule.StartDate = startDate.ToLocalDateTime().Date;
                UpdateNearest();
                SendStartDateChangeMessage();
            }
        }

        public DisableScheduleViewModel DisableViewModel { get; }

        private void SendStartDateChangeMessage()
        {
            // The schedule start is sent as a single date, with validity taken from this model's
            // own errors.
            var message = new StartScheduleChangedMessage(
                new List<LocalDateTime> { startDate.ToLocalDateTime().TruncateToMinute() }, !HasErrors);
            messenger.Send(message, SchedulePeriodTypes.Periodical);
        }

        private void OnFinishdateChanged(DisableScheduleChangedMessage obj)
        {
            // Copies the disable settings into the shared schedule first, so the next-start lookup
            // receives the schedule with them applied.
            DisableViewModel.Save(schedule);
            UpdateNearest();
        }

        private void NotificateIfFinishDateEarlierThanNearest()
        {
            // Example: a finish enabled at 09:00 with the nearest start at 10:00 on the same day
            // sends the empty message.
            if (DisableViewModel.IsFinishDate && nearestDate > DisableViewModel.FinishDateTime)
            {
                messenger.Send(new TimelineChangedMessage(new List<LocalDateTime>()));
            }
        }

        /// <summary>
        /// Because this is async void, exceptions cannot reach the caller. Any exception is caught
        /// here and passed to MessageHelper.ProcessError.
        /// </summary>
        private async void UpdateNearest()
        {
            try
            {
                var result = await repository.GetNextStart(SystemClock.Instance.GetCurrentInstant(), schedule);
                // An unloaded or empty result leaves Nearest and nearestDate as they were.
                if (!result.IsLoaded || result.Objects.Count == 0)
                {
                    return;
                }

                // Single throws if more than one start comes back, and that exception lands in the
                // catch below. The instant is shown in the schedule's own zone.
                nearestDate = result.Objects.Single().Instant.InZone(TimeZone).LocalDateTime.ToDateTimeUnspecified();
                Nearest = string.Format("Nearest {0:dd MMM yyyy, HH:mm}", nearestDate);
                NotificateIfFinishDateEarlierThanNearest();
            }
            catch (Exception ex)
            {
                MessageHelper.ProcessError(ex);
            }
        }
    }
}
