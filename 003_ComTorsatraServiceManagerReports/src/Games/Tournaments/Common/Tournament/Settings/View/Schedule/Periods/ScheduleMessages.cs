using System.Collections.Generic;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Periods
{
    /// <summary>
    /// The kinds of schedule whose start messages are told apart by this token.
    /// </summary>
    internal enum SchedulePeriodTypes
    {
        Once,

        Periodical
    }

    /// <summary>
    /// Sent when the start of a schedule changes: its first starts, and whether they are valid.
    /// </summary>
    internal class StartScheduleChangedMessage
    {
        public StartScheduleChangedMessage(IReadOnlyList<LocalDateTime> startDates, bool isValid)
        {
            StartDates = startDates;
            IsValid = isValid;
        }

        public IReadOnlyList<LocalDateTime> StartDates { get; }

        public bool IsValid { get; }
    }
}
