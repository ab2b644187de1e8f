using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings
{
    /// <summary>
    /// The reservation and timeout settings of the slot machines of one availability type (pool),
    /// which is also their id.
    /// </summary>
    public class SlotPoolTimeoutsSettings : Entity
    {
        private List<SlotReservationDuration> durations = new List<SlotReservationDuration>();

        public SlotPoolTimeoutsSettings(BLBaseGUID id)
            : base(id)
        {
        }

        public int MaxOccupiedAndReserved { get; set; }

        /// <summary>
        /// 0 when a player has no waiting list.
        /// </summary>
        public int MaxMachinesInWaitingList { get; set; }

        public bool NightReserveEnabled { get; set; }

        public TimeSpan NightReserveFrom { get; set; }

        public TimeSpan NightReserveTo { get; set; }

        /// <summary>
        /// Zero when a reservation cannot be prolonged.
        /// </summary>
        public TimeSpan ProlongReservationDuration { get; set; }

        public TimeSpan TakeMachineTimeout { get; set; }

        public TimeSpan InactivityTimeout { get; set; }

        public TimeSpan ZeroBalanceTimeout { get; set; }

        public bool SlowPlayTimeoutEnabled { get; set; }

        public int SlowPlayMinSpins { get; set; }

        public TimeSpan SlowPlayTimeout { get; set; }

        public TimeSpan SlowPlayTimeBeforeWarning { get; set; }

        /// <summary>
        /// The reservation durations by spins played, in the order of their minimal spins.
        /// </summary>
        public IReadOnlyList<SlotReservationDuration> Durations => durations;

        public void SetDurations(IEnumerable<SlotReservationDuration> values)
        {
            durations = values.OrderBy(duration => duration.MinSpins).ToList();
        }
    }
}
