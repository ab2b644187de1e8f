/*
 * Holds the start date, schedule and result limit for a schedule timeline request, and builds the
 * service transport from them only when GetTransport is called.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule.Timeline
{
    internal class BLGetTournamentScheduleTimelineArgs : ITransportable
    {
        private readonly int maxResults;
        private readonly BLBaseSchedule schedule;
        private readonly DateTime fromDate;

        public BLGetTournamentScheduleTimelineArgs(DateTime fromDate, BLBaseSchedule schedule, int maxResults)
        {
            this.fromDate = fromDate;
            this.schedule = schedule;
            this.maxResults = maxResults;
        }

        public object GetTransport()
        {
            // A new schedule transport is made on each call and cast to TBasePeriodicalSchedule,
            // so a schedule whose transport is not periodical makes the cast throw.
            return new TGetTournamentScheduleTimelineArgs
            {
                fromDate = TLConverterBase.GetDateTime((DateTime?)fromDate),
                schedule = (TBasePeriodicalSchedule)schedule.CreateTransport(),
                maxResults = maxResults
            };
        }
    }
}
