/*
 * Converts contest schedules between business and transport form with two Create extension
 * overloads. Both map the schedule type through the leaderboard schedule period ids cached for the
 * server's session. Dates, times and the time zone are converted field by field, and PeriodsCount
 * is copied unchanged.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Transport;

internal static class ContestScheduleTransportConverter
{
    /// <summary>
    /// A null activityPeriodTo stays null. Otherwise it is read as a time span and reduced through
    /// GetHoursAndMinutesTimeSpan. activityPeriodFrom is read without that step, and the time zone
    /// is taken from transport.timezone.id.
    /// </summary>
    public static ContestSchedule Create(this TContestSchedule transport, IServer server)
    {
        var converter = new ContestSchedulePeriodEnumConverter(SessionDataCache.Instance[server].Constants.LeaderboardSchedulePeriodIds);

        return new ContestSchedule(converter.CreateEnum(TLConverterBase.GetBaseGUID(transport.type)))
        {
            TimeZoneId = transport.timezone.id,
            StartDate = transport.startDate.GetDateTimeNullable(),
            FinishDate = transport.finishDate.GetDateTimeNullable(),
            ActivityPeriodFrom = transport.activityPeriodFrom.GetTimeSpan(),
            ActivityPeriodTo = transport.activityPeriodTo == null ? null : transport.activityPeriodTo.GetTimeSpan().GetHoursAndMinutesTimeSpan(),
            PeriodsCount = transport.periodsCount
        };
    }

    /// <summary>
    /// The type id is prepared as a GUID from the enum. Start and finish dates become local
    /// date-times and activity times become local times.
    /// </summary>
    public static TContestSchedule Create(this ContestSchedule schedule, IServer server)
    {
        var constants = SessionDataCache.Instance[server].Constants;

        var transport = new TContestSchedule
        {
            type = new ContestSchedulePeriodEnumConverter(constants.LeaderboardSchedulePeriodIds).CreateId(schedule.Type).PrepareGuid()
        };

        transport.timezone = new TTimezone { id = schedule.TimeZoneId };

        transport.startDate = schedule.StartDate.PrepareLocalDateTime();
        transport.finishDate = schedule.FinishDate.PrepareLocalDateTime();
        transport.activityPeriodFrom = schedule.ActivityPeriodFrom.PrepareLocalTime();

        // A null end time stays null. Otherwise it passes through ExtendsTimeSpan before
        // conversion, a step the start time does not get.
        var activityPeriodTo = schedule.ActivityPeriodTo;
        transport.activityPeriodTo = activityPeriodTo == null ? null : activityPeriodTo.Value.ExtendsTimeSpan().PrepareLocalTime();
        transport.periodsCount = schedule.PeriodsCount;

        return transport;
    }
}
