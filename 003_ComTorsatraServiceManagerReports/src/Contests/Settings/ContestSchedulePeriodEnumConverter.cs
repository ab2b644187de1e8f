/*
 * Gives GuidEnumConverter a fixed map from each of the six schedule periods to the server id read
 * from BLLeaderboardSchedulePeriodIds.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// Maps the schedule period types to the server's ids and back.
    /// </summary>
    internal class ContestSchedulePeriodEnumConverter : GuidEnumConverter<ContestSchedulePeriod>
    {
        /// <summary>
        /// The ids are read from the passed object once, at construction, so the map holds the ids
        /// it had then, one entry for every period.
        /// </summary>
        public ContestSchedulePeriodEnumConverter(BLLeaderboardSchedulePeriodIds periodIds) : base(new Dictionary<ContestSchedulePeriod, BLBaseGUID>
        {
            { ContestSchedulePeriod.OnlyOnce, periodIds.OnlyOnce },
            { ContestSchedulePeriod.Hourly, periodIds.Hourly },
            { ContestSchedulePeriod.Daily, periodIds.Daily },
            { ContestSchedulePeriod.Weekly, periodIds.Weekly },
            { ContestSchedulePeriod.Monthly, periodIds.Monthly },
            { ContestSchedulePeriod.Yearly, periodIds.Yearly }
        })
        {
        }
    }
}
