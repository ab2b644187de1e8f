using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A contest setting's schedule on the wire; dates and times are local to its time zone.
    /// </summary>
    [Serializable]
    public class TContestSchedule : TBaseTransportObject
    {
        public TGuid type;

        public TTimezone timezone;

        public TLocalDateTime startDate;

        public TLocalDateTime finishDate;

        public TLocalTime activityPeriodFrom;

        public TLocalTime activityPeriodTo;

        public int? periodsCount;
    }
}
