/*
 * Wraps dictionary service calls for tournament schedules, each returning a task. It can fetch a
 * timeline of starts from a date, the next start after an instant, or a setting's active and
 * completed tournaments. The arguments are converted to transport form before sending, and the
 * timeline's result count is capped locally.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule.Timeline
{
    /// <summary>
    /// Репозиторий, предоставляющий графики запуска турниров.
    /// </summary>
    internal class ScheduleTimelineRepository : BaseRepository
    {
        /// <summary>
        /// This is the upper bound on results asked for in a single timeline request.
        /// </summary>
        private const int timelineMaxResults = 100;

        public ScheduleTimelineRepository(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// Получить график запуска турниров.
        /// </summary>
        public Task<DictionaryServiceResult<BLScheduleTimeline>> Get(DateTime fromDate, BLBaseSchedule schedule, int maxResults)
        {
            // Math.Min caps the request: asking for 250 sends 100, and asking for 20 sends 20.
            // Zero or negative values pass through unchanged.
            var arg = new BLGetTournamentScheduleTimelineArgs(fromDate, schedule, Math.Min(maxResults, timelineMaxResults));
            return DictionarySimplifiedServiceCall.AsyncCallTask<BLScheduleTimeline>(DictionaryServiceMethodIdCM.GET_TOURNAMENT_SCHEDULE_TIMELINE, server, arg);
        }

        /// <summary>
        /// Получить дату и время очередного запуска расписания.
        /// </summary>
        public Task<DictionaryServiceResult<TournamentScheduleNextStart>> GetNextStart(Instant from, BLBaseSchedule schedule)
        {
            // Here the transport is built directly, so the schedule's transport is sent without
            // the periodical cast that the timeline argument class applies.
            var argTransport = new TGetTournamentScheduleNextStartArgs
            {
                fromDate = TLConverterBase.GetDateTime(TLConverter.PrepareDateTime(from)),
                schedule = schedule.CreateTransport()
            };

            return DictionarySimplifiedServiceCall.AsyncCallTask<TournamentScheduleNextStart>(
                DictionaryServiceMethodIdCM.GET_TOURNAMENT_SCHEDULE_NEXT_START,
                server,
                argTransport);
        }

        public async Task<CallResult<TournamentTimeline>> GetActiveAndCompletedTournaments(BLBaseGUID settingId, int maxCompleted)
        {
            var result = await DictionarySimplifiedServiceCall.AsyncCallTask<TournamentTimelineTransportConverter>(
                DictionaryServiceMethodIdCM.GET_ACTIVE_AND_COMPLETED_TOURNAMENTS_BY_SETTINGS,
                server,
                settingId,
                maxCompleted);

            // A result that did not load maps to the empty CallResult instead of throwing.
            if (!result.IsLoaded)
            {
                return CallResult<TournamentTimeline>.Empty;
            }

            // Single throws unless exactly one object came back, and that object's Value becomes
            // the result.
            return new CallResult<TournamentTimeline>(result.Objects.Single().Value);
        }
    }
}
