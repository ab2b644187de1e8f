/*
 * Enums for picking a period as custom, calendar or rolling, with calendar units and named rolling
 * periods, plus a property attribute that lists the rolling period types a property allows.
 */
using System.Linq;

namespace Com.Torsatra.ServiceManager.BizLogic.DateRange
{
    public enum PeriodType
    {
        Custom,
        Calendar,
        Rolling
    }

    public enum CalendarPeriodType
    {
        Days,
        Weeks,
        Months,
        Years
    }

    public enum RollingPeriodType
    {
        Today,
        Yesterday,
        SinceYesterday,
        Last7Days,
        Last30Days,
        ThisWeek,
        PrevWeek,
        ThisMonth,
        PrevMonth,
        ThisYear,
        PrevYear
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RollingPeriodTypesAttribute : System.Attribute
    {
        /// <summary>
        /// Throws ArgumentException on a null or empty list; because of params, an attribute
        /// written with no arguments passes an empty array and fails when the attribute is built
        /// through reflection.
        /// </summary>
        public RollingPeriodTypesAttribute(params RollingPeriodType[] rollingPeriodTypes)
        {
            if (rollingPeriodTypes == null || !rollingPeriodTypes.Any())
            {
                throw new System.ArgumentException("rollingPeriodTypes cant be null or empty");
            }

            RollingPeriodTypes = rollingPeriodTypes;
        }

        public RollingPeriodType[] RollingPeriodTypes { get; }
    }
}
