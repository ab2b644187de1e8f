/*
 * Works out the coming starts of a tournament schedule and loads the setting's active and
 * completed tournaments, all exposed as properties that raise change notifications through
 * SetPropertyValue and are set only from Load. A one-off schedule is filtered here against the
 * current clock. A periodical schedule is sent to the repository, which returns at most maxStarts
 * starts counted from now. Whatever Starts then holds is broadcast through the messenger so other
 * view models can follow it. The tournament lists are fetched afterwards, and only when a setting
 * id is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule.Timeline;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Timeline
{
    /// <summary>
    /// The starts a schedule makes from now on (as the server works them out) and the setting's
    /// active and completed tournaments.
    /// </summary>
    internal class ScheduleTimelineViewModel : BaseViewModel
    {
        /// <summary>
        /// Cap on the starts asked of the repository for a periodical schedule; a one-off
        /// schedule's own list is filtered without any cap.
        /// </summary>
        private const int maxStarts = 100;
        /// <summary>
        /// How many completed tournaments are asked for alongside the active ones.
        /// </summary>
        private const int maxCompleted = 10;

        private readonly IMessenger messenger;
        private readonly ScheduleTimelineRepository repository;

        /// <summary>
        /// Empty arrays rather than null, so bindings see empty lists before Load first runs.
        /// </summary>
        private IReadOnlyList<LocalDateTime> starts = new LocalDateTime[0];
        private string lastStart;
        private IReadOnlyList<TournamentTimelineItem> activeTournaments = new TournamentTimelineItem[0];
        private IReadOnlyList<TournamentTimelineItem> completedTournaments = new TournamentTimelineItem[0];

        public ScheduleTimelineViewModel(IMessenger messenger, ScheduleTimelineRepository repository)
        {
            this.messenger = messenger;
            this.repository = repository;
        }

        /// <summary>
        /// The coming starts, in the schedule's time zone.
        /// </summary>
        public IReadOnlyList<LocalDateTime> Starts
        {
            get { return starts; }
            private set { SetPropertyValue(ref starts, value); }
        }

        public string LastStart
        {
            get { return lastStart; }
            private set { SetPropertyValue(ref lastStart, value); }
        }

        public IReadOnlyList<TournamentTimelineItem> ActiveTournaments
        {
            get { return activeTournaments; }
            private set { SetPropertyValue(ref activeTournaments, value); }
        }

        public IReadOnlyList<TournamentTimelineItem> CompletedTournaments
        {
            get { return completedTournaments; }
            private set { SetPropertyValue(ref completedTournaments, value); }
        }

        /// <summary>
        /// Loads the starts of the schedule and, for a stored setting, its tournaments; tells the
        /// other parts the starts.
        /// </summary>
        public async Task Load(BLBaseSchedule schedule, BLBaseGUID settingId)
        {
            if (schedule is BLOnceSchedule once)
            {
                var now = SystemClock.Instance.GetCurrentInstant();
                // Each stored local start is placed in the schedule's zone leniently, so a time
                // that falls in a daylight-saving gap or overlap is resolved rather than throwing.
                // Only starts strictly after now remain, in ascending order: with stored starts at
                // 09:00 and 18:00 today and the clock at 12:00, only 18:00 is kept.
                Starts = once.StartDates.Where(start => start.InZoneLeniently(once.TimeZone).ToInstant() > now).OrderBy(start => start).ToList();
                LastStart = null;
            }
            else if (schedule is BLBasePeriodicalSchedule)
            {
                // The repository is given UTC now as the point to count from.
                var result = await repository.Get(DateTime.UtcNow, schedule, maxStarts);
                // On a failed or empty load, Starts and LastStart keep their earlier values, and
                // the message below sends those older starts.
                if (result.IsLoaded && result.Objects.Count > 0)
                {
                    // Single throws if more than one timeline comes back.
                    var timeline = result.Objects.Single();
                    // A null row list gives no starts; each instant becomes a local time in the
                    // schedule's zone.
                    Starts = (timeline.Rows ?? new List<Instant>()).Select(row => row.InZone(schedule.TimeZone).LocalDateTime).ToList();
                    // Formatted with the current culture as day, abbreviated month and year, then
                    // the 24-hour time.
                    LastStart = timeline.LastStartDate == null
                        ? null
                        : string.Format("Last start {0:dd MMM yyyy, HH:mm}", timeline.LastStartDate.Value.InZone(schedule.TimeZone).ToDateTimeUnspecified());
                }
            }

            // Sent for any non-null schedule, including a kind handled by neither branch, in which
            // case Starts is unchanged.
            if (schedule != null)
            {
                messenger.Send(new TimelineChangedMessage(Starts));
            }

            if (settingId != null)
            {
                var tournaments = await repository.GetActiveAndCompletedTournaments(settingId, maxCompleted);
                // A null value leaves both tournament lists as they were.
                if (tournaments.Value != null)
                {
                    ActiveTournaments = tournaments.Value.Active;
                    CompletedTournaments = tournaments.Value.Completed;
                }
            }
        }
    }
}
