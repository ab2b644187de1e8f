/*
 * Maps a week-of-month type to a zero-based week index: First gives 0 and Fourth gives 3.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule
{
    internal static class TournamentSheduleHelper
    {
        public static int GetWeekNumberByType(TypeDayOfMonth? typeDayOfMonthId)
        {
            // Null, Last and any value outside the four listed cases all fall through to -1.
            if (typeDayOfMonthId != null)
            {
                switch (typeDayOfMonthId) 
                {
                    case TypeDayOfMonth.First:
                        return 0;
                    case TypeDayOfMonth.Second:
                        return 1;
                    case TypeDayOfMonth.Third:
                        return 2;
                    case TypeDayOfMonth.Fourth:
                        return 3;
                }
            }

            return -1;
        }
    }
}
