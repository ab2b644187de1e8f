using System;

namespace Com.Torsatra.ServiceManager.Helpers
{
    /// <summary>
    /// The time offset the user sees times in; server times are UTC. Starts at the computer's offset.
    /// </summary>
    public class TimeZoneManager
    {
        private TimeSpan offset;

        private TimeZoneManager()
        {
            offset = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow);
        }

        public static TimeZoneManager Instance { get; } = new TimeZoneManager();

        /// <summary>
        /// Raised after the offset changes.
        /// </summary>
        public event EventHandler OnTimeOffsetChanged;

        /// <summary>
        /// The offset from UTC; setting another value raises OnTimeOffsetChanged.
        /// </summary>
        public TimeSpan Offset
        {
            get => offset;
            set
            {
                if (offset == value)
                {
                    return;
                }

                offset = value;
                OnTimeOffsetChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The UTC time shifted by the offset; null stays null.
        /// </summary>
        public DateTime? GetLocal(DateTime? utcDateTime)
        {
            if (utcDateTime == null)
            {
                return null;
            }

            return DateTime.SpecifyKind(utcDateTime.Value, DateTimeKind.Unspecified) + offset;
        }

        /// <summary>
        /// The current time in UTC.
        /// </summary>
        public DateTime GetUtcNow()
        {
            return DateTime.UtcNow;
        }

        /// <summary>
        /// Today's date in UTC.
        /// </summary>
        public DateTime GetUtcToday()
        {
            return DateTime.UtcNow.Date;
        }
    }
}
