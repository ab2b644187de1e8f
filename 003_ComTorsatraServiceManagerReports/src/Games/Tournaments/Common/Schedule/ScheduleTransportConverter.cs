/*
 * Turns a schedule transport received from the server into the matching business-logic schedule.
 * It tests the runtime type against each supported transport class in turn and builds the schedule
 * from the first match.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule
{
    internal static class ScheduleTransportConverter
    {
        public static BLBaseSchedule GetSchedule(TBaseSchedule transport, IServer server)
        {
            // A null transport yields null rather than an exception.
            if (transport == null)
            {
                return null;
            }

            if (transport is TOnceSchedule onceTransport)
            {
                return new BLOnceSchedule(onceTransport);
            }

            if (transport is THourlySchedule hourlyTransport)
            {
                return new BLHourlySchedule(hourlyTransport);
            }

            if (transport is TDailySchedule dailyTransport)
            {
                return new BLDailySchedule(dailyTransport);
            }

            if (transport is TWeeklySchedule weeklyTransport)
            {
                return new BLWeeklySchedule(weeklyTransport);
            }

            if (transport is TMonthlySchedule monthlyTransport)
            {
                // Only the monthly schedule takes the server, which it uses to read the
                // day-of-month type constants.
                return new BLMonthlySchedule(monthlyTransport, server);
            }

            // Any other transport type throws, and the message carries the transport's ToString
            // text.
            throw new TorsatraException("Unsupported type: " + transport);
        }
    }
}
