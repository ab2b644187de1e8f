/*
 * Maps a reservation duration between its domain object and its transport in both directions. The
 * spin bounds copy across as they are, and the duration passes through GetTimeSpan when read and
 * PrepareMilliseconds when sent.
 */
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings.Transport
{
    /// <summary>
    /// Converts a reservation duration from and to its transport.
    /// </summary>
    internal static class SlotReservationDurationTransportConverter
    {
        public static SlotReservationDuration Create(TSlotReservationDuration transport)
        {
            return new SlotReservationDuration(transport.minSpins, transport.maxSpins, transport.duration.GetTimeSpan());
        }

        public static TSlotReservationDuration CreateTransport(SlotReservationDuration duration)
        {
            return new TSlotReservationDuration
            {
                minSpins = duration.MinSpins,
                maxSpins = duration.MaxSpins,
                duration = duration.Duration.PrepareMilliseconds()
            };
        }
    }
}
