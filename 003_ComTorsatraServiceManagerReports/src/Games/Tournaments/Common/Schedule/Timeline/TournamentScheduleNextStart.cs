/*
 * Reads the next start time of a tournament schedule from its transport into a NodaTime Instant,
 * converted once in the constructor by TLConverter.GetInstant.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule.Timeline
{
    /// <summary>
    /// The next start of a schedule.
    /// </summary>
    internal class TournamentScheduleNextStart
    {
        public TournamentScheduleNextStart(TTournamentScheduleNextStart transport, IServer server)
        {
            Instant = TLConverter.GetInstant(transport.nextStart);
        }

        public Instant Instant { get; }
    }
}
