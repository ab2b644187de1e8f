/*
 * Daily schedule that repeats every N days or only on weekdays or weekends. It adds these three
 * fields to the periodical base, both in transport and in the periodicity text.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule
{
    internal class BLDailySchedule : BLBasePeriodicalSchedule
    {
        public BLDailySchedule(IServer server)
            : base(SessionDataCache.Instance[server].Constants.ScheduleTypes.Daily)
        {
        }

        public BLDailySchedule(TDailySchedule transport)
            : base(transport)
        {
            EveryDay = transport.everyDay;
            EveryWeekdays = transport.everyWeekdays;
            EveryWeekend = transport.everyWeekend;
        }

        public int EveryDay { get; set; }
        public bool EveryWeekdays { get; set; }
        public bool EveryWeekend { get; set; }

        public override TBaseSchedule CreateTransport()
        {
            var transport = new TDailySchedule
            {
                everyDay = EveryDay,
                everyWeekdays = EveryWeekdays,
                everyWeekend = EveryWeekend
            };

            // InitTransport fills the base and periodical fields after the daily fields are set.
            InitTransport(transport);
            return transport;
        }

        protected override string FormatPeriodicity()
        {
            // EveryDay takes precedence over the flags. For example, 3 gives "every 3 days", while
            // 0 with both flags set gives "on weekdays". With none set, the result is empty and
            // the single-line text ends in a space.
            if (EveryDay == 1)
                return "everyday";
            if (EveryDay > 1)
                return string.Format("every {0} days", EveryDay);
            if (EveryWeekdays)
                return "on weekdays";
            if (EveryWeekend)
                return "on weekends";
            return string.Empty;
        }
    }
}
