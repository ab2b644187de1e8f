/*
 * Converts slot pool timeout and reservation settings between the transport type
 * TSlotPoolTimeoutsSettings and the SlotPoolTimeoutsSettings business object, in both directions.
 * The constructor converts inbound data once and exposes the result through Settings, while the
 * static CreateTransport builds the outbound message. Time fields go in through GetTimeSpan and
 * out through PrepareMilliseconds, and the id goes through GetBaseGUID and PrepareGuid, so each
 * pair must stay inverse for a value to survive a round trip. Each reservation duration entry is
 * delegated to SlotReservationDurationTransportConverter in both directions.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings.Transport
{
    internal class SlotTimeoutsSettingsTransportConverter
    {
        public SlotTimeoutsSettingsTransportConverter(TSlotPoolTimeoutsSettings transport, IServer server)
        {
            // Conversion happens once, here; Settings is get-only, so a new converter is needed
            // for each transport object.
            Settings = Create(transport);
        }

        public SlotPoolTimeoutsSettings Settings { get; }

        private static SlotPoolTimeoutsSettings Create(TSlotPoolTimeoutsSettings transport)
        {
            // The id comes from the transport guid through GetBaseGUID; CreateTransport turns it
            // back with PrepareGuid.
            var settings = new SlotPoolTimeoutsSettings(TLConverterBase.GetBaseGUID(transport.guid))
            {
                MaxOccupiedAndReserved = transport.maxOccupiedAndReserved,
                MaxMachinesInWaitingList = transport.maxMachinesInWaitingList,
                NightReserveEnabled = transport.nightReserveEnabled,
                NightReserveFrom = transport.nightReserveFrom.GetTimeSpan(),
                NightReserveTo = transport.nightReserveTo.GetTimeSpan(),
                ProlongReservationDuration = transport.prolongReservationDuration.GetTimeSpan(),
                TakeMachineTimeout = transport.takeMachineTimeout.GetTimeSpan(),
                InactivityTimeout = transport.inactivityTimeout.GetTimeSpan(),
                ZeroBalanceTimeout = transport.zeroBalanceTimeout.GetTimeSpan(),
                SlowPlayTimeoutEnabled = transport.slowPlayTimeoutEnabled,
                SlowPlayMinSpins = transport.slowPlayMinSpins,
                SlowPlayTimeout = transport.slowPlayTimeout.GetTimeSpan(),
                SlowPlayTimeBeforeWarning = transport.slowPlayTimeBeforeWarning.GetTimeSpan()
            };

            // When the transport carries no durations, SetDurations is not called, and the
            // settings keep whatever durations their constructor gave them.
            if (transport.durations != null)
            {
                var durations = transport.durations
                    .Select(duration => SlotReservationDurationTransportConverter.Create(duration))
                    .ToList();
                // Entries keep the transport order, because Select and ToList do not reorder.
                settings.SetDurations(durations);
            }

            return settings;
        }

        /// <summary>
        /// Builds the outbound message from a settings object. settings.Durations is enumerated
        /// without a null check, so it must be non-null.
        /// </summary>
        public static TSlotPoolTimeoutsSettings CreateTransport(SlotPoolTimeoutsSettings settings)
        {
            var transport = new TSlotPoolTimeoutsSettings
            {
                guid = settings.Id.PrepareGuid(),
                maxOccupiedAndReserved = settings.MaxOccupiedAndReserved,
                maxMachinesInWaitingList = settings.MaxMachinesInWaitingList,
                nightReserveEnabled = settings.NightReserveEnabled,
                nightReserveFrom = settings.NightReserveFrom.PrepareMilliseconds(),
                nightReserveTo = settings.NightReserveTo.PrepareMilliseconds(),
                prolongReservationDuration = settings.ProlongReservationDuration.PrepareMilliseconds(),
                takeMachineTimeout = settings.TakeMachineTimeout.PrepareMilliseconds(),
                inactivityTimeout = settings.InactivityTimeout.PrepareMilliseconds(),
                zeroBalanceTimeout = settings.ZeroBalanceTimeout.PrepareMilliseconds(),
                slowPlayTimeoutEnabled = settings.SlowPlayTimeoutEnabled,
                slowPlayMinSpins = settings.SlowPlayMinSpins,
                slowPlayTimeout = settings.SlowPlayTimeout.PrepareMilliseconds(),
                slowPlayTimeBeforeWarning = settings.SlowPlayTimeBeforeWarning.PrepareMilliseconds(),
                durations = settings.Durations
                    .Select(duration =>SlotReservationDurationTransportConverter.CreateTransport(duration))
                    .ToArray()
            };

            return transport;
        }
    }
}
