/*
 * Pairs each of the five week-of-month types with the GUID that the server constants assign to it.
 * Schedules use it to go from the enum to the server identifier and back.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule
{
    /// <summary>
    /// Тип недели в месяце.
    /// </summary>
    internal class TypeDayOfMonthEnumConverter : GuidEnumConverter<TypeDayOfMonth>
    {
        /// <summary>
        /// The pairs come from the constants passed in, and the monthly schedule builds a new
        /// converter from its server's constants each time it converts.
        /// </summary>
        public TypeDayOfMonthEnumConverter(BLDayOfMonthTypes monthTypes)
            : base(
                new Dictionary<TypeDayOfMonth, BLBaseGUID>
                {
                    [TypeDayOfMonth.First] = monthTypes.First,
                    [TypeDayOfMonth.Second] = monthTypes.Second,
                    [TypeDayOfMonth.Third] = monthTypes.Third,
                    [TypeDayOfMonth.Fourth] = monthTypes.Fourth,
                    [TypeDayOfMonth.Last] = monthTypes.Last
                })
        {
        }
    }
}
