using System.Collections.Generic;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Timeline
{
    /// <summary>
    /// Sent when the starts a schedule makes were worked out: the starts, and whether the schedule
    /// was changed since (then the starts are out of date).
    /// </summary>
    internal class TimelineChangedMessage
    {
        public TimelineChangedMessage(IReadOnlyList<LocalDateTime> startDates, bool isChanged = false)
        {
            StartDates = startDates;
            IsChanged = isChanged;
        }

        public IReadOnlyList<LocalDateTime> StartDates { get; }

        public bool IsChanged { get; }
    }
}
