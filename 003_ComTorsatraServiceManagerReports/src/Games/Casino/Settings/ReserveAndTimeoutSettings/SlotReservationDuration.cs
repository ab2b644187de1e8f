using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings
{
    /// <summary>
    /// How long a machine stays reserved for a player who played from MinSpins to MaxSpins spins
    /// (no upper bound when MaxSpins is null).
    /// </summary>
    public class SlotReservationDuration
    {
        public SlotReservationDuration(int minSpins, int? maxSpins, TimeSpan duration)
        {
            MinSpins = minSpins;
            MaxSpins = maxSpins;
            Duration = duration;
        }

        public int MinSpins { get; }

        public int? MaxSpins { get; }

        public TimeSpan Duration { get; }
    }
}
