/*
 * Carries a start date-time, its time zone and a validity flag from the start-date view model to
 * the announcement view model over the messenger.
 */
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View.Schedule
{
    internal class LiveTournamentStartScheduleChangedMessage
    {
        public LiveTournamentStartScheduleChangedMessage(LocalDateTime startDate, DateTimeZone timeZone, bool isValid)
        {
            StartDate = startDate;
            TimeZone = timeZone;
            IsValid = isValid;
        }

        public LocalDateTime StartDate { get; }
        public DateTimeZone TimeZone { get; }
        public bool IsValid { get; }
    }
}
