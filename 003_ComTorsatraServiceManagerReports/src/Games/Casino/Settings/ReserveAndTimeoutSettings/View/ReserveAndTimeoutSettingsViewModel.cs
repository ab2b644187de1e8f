/*
 * Backs the reserve and timeout settings window. Load fetches a SlotPoolTimeoutsSettings object
 * from the service and spreads it into editable properties in display units (minutes, hours and
 * spin counts). Save writes those properties back into the same object, then sends it to the
 * service. Load must finish before Save, because settings stays null until then. Optional features
 * use an Enabled flag: a stored zero reads as disabled, and a disabled feature is written back as
 * zero. Toggling a flag revalidates the fields that depend on it, and reservation rows are handled
 * by a child ReservationViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings.View
{
    internal class ReserveAndTimeoutSettingsViewModel : AsyncSaveViewModel, IAsyncLoadViewModel
    {
        private readonly ReserveAndTimeoutSettingsService service;
        /// <summary>
        /// Holds the object returned by the service. Save changes this same instance in place and
        /// passes it back to the service.
        /// </summary>
        private SlotPoolTimeoutsSettings settings;
        private string availabilityType;
        private bool isLobby;
        private int maxOccupiedAndReserved;
        private bool maxMachinesInWaitingListEnabled;
        private int maxMachinesInWaitingList;
        private bool nightReserveEnabled;
        private TimeSpan nightReserveFrom;
        private TimeSpan nightReserveTo;
        private bool prolongReservationDurationEnabled;
        /// <summary>
        /// Held in whole hours; Save converts it with TimeSpan.FromHours.
        /// </summary>
        private long prolongReservationDuration;
        /// <summary>
        /// These three timeouts are held in whole minutes; Save converts them with
        /// TimeSpan.FromMinutes.
        /// </summary>
        private int takeMachineTimeout;
        private int inactivityTimeout;
        private int zeroBalanceTimeout;
        private bool slowPlayTimeoutEnabled;
        private int slowPlayMinSpins;
        /// <summary>
        /// Both slow-play durations are held in whole minutes.
        /// </summary>
        private int slowPlayTimeout;
        private int slowPlayTimeBeforeWarning;
        private ReservationViewModel reservationViewModel;

        public ReserveAndTimeoutSettingsViewModel(ReserveAndTimeoutSettingsService service)
        {
            this.service = service;
        }

        public string AvailabilityType { get => availabilityType;
            set => SetPropertyValue(ref availabilityType, value);
        }
        public bool IsLobby { get => isLobby;
            set => SetPropertyValue(ref isLobby, value);
        }
        public int MaxOccupiedAndReserved { get => maxOccupiedAndReserved;
            set => SetPropertyValue(ref maxOccupiedAndReserved, value);
        }
        public bool MaxMachinesInWaitingListEnabled { get => maxMachinesInWaitingListEnabled;
            set
            {
                // The hook runs only when SetPropertyValue reports a real change, so setting the
                // same value again does not revalidate.
                if (SetPropertyValue(ref maxMachinesInWaitingListEnabled, value))
                {
                    OnMaxMachinesInWaitingListEnabledChanged();
                }
            }
        }

        public int MaxMachinesInWaitingList { get => maxMachinesInWaitingList;
            set => SetPropertyValue(ref maxMachinesInWaitingList, value);
        }

        public bool NightReserveEnabled { get => nightReserveEnabled;
            set => SetPropertyValue(ref nightReserveEnabled, value);
        }

        public TimeSpan NightReserveFrom { get => nightReserveFrom;
            set => SetPropertyValue(ref nightReserveFrom, value);
        }

        public TimeSpan NightReserveTo { get => nightReserveTo;
            set => SetPropertyValue(ref nightReserveTo, value);
        }

        public bool ProlongReservationDurationEnabled { get => prolongReservationDurationEnabled;
            set
            {
                if (SetPropertyValue(ref prolongReservationDurationEnabled, value))
                {
                    OnProlongReservationDurationEnabledChanged();
                }
            }
        }
        public long ProlongReservationDuration { get => prolongReservationDuration;
            set => SetPropertyValue(ref prolongReservationDuration, value);
        }

        public int TakeMachineTimeout { get => takeMachineTimeout;
            set => SetPropertyValue(ref takeMachineTimeout, value);
        }

        public int InactivityTimeout { get => inactivityTimeout;
            set => SetPropertyValue(ref inactivityTimeout, value);
        }

        public int ZeroBalanceTimeout { get => zeroBalanceTimeout;
            set => SetPropertyValue(ref zeroBalanceTimeout, value);
        }

        public bool SlowPlayTimeoutEnabled { get => slowPlayTimeoutEnabled;
            set
            {
                if (SetPropertyValue(ref slowPlayTimeoutEnabled, value))
                {
                    OnSlowPlayTimeoutEnabledChanged();
                }
            }
        }

        public int SlowPlayMinSpins { get => slowPlayMinSpins;
            set => SetPropertyValue(ref slowPlayMinSpins, value);
        }

        public int SlowPlayTimeout { get => slowPlayTimeout;
            set => SetPropertyValue(ref slowPlayTimeout, value);
        }

        public int SlowPlayTimeBeforeWarning { get => slowPlayTimeBeforeWarning;
            set => SetPropertyValue(ref slowPlayTimeBeforeWarning, value);
        }

        public ReservationViewModel ReservationViewModel { get => reservationViewModel;
            set => SetPropertyValue(ref reservationViewModel, value);
        }

        private void OnMaxMachinesInWaitingListEnabledChanged()
        {
            // Revalidating clears or raises the zero-value error on MaxMachinesInWaitingList,
            // because that rule applies only while the flag is on.
            Validate(nameof(MaxMachinesInWaitingList));
        }

        private void OnProlongReservationDurationEnabledChanged()
        {
            Validate(nameof(ProlongReservationDuration));
        }

        private void OnSlowPlayTimeoutEnabledChanged()
        {
            // All three slow-play fields are revalidated, because ValidateProperty checks them
            // only while slow play is enabled.
            Validate(nameof(SlowPlayMinSpins));
            Validate(nameof(SlowPlayTimeout));
            Validate(nameof(SlowPlayTimeBeforeWarning));
        }

        public async Task Load()
        {
            // IsLoading is set before the await and reset after Init. If GetSettings throws, the
            // exception propagates before the reset line runs.
            IsLoading = true;
            settings = await service.GetSettings();
            Init();
            IsLoading = false;
        }

        private void Init()
        {
            // AvailabilityType is looked up by settings.Id. IsLobby is true only when that id
            // equals the lobby availability type.
            AvailabilityType = service.AvailabilityTypeNames[settings.Id];
            IsLobby = service.AvailabilityTypes.Lobby.Equals(settings.Id);
            MaxOccupiedAndReserved = settings.MaxOccupiedAndReserved;
            // A stored value of 0 means the feature is off. For example, 0 gives Enabled false
            // with the field at 0, while 3 gives Enabled true with the field at 3.
            MaxMachinesInWaitingListEnabled = settings.MaxMachinesInWaitingList > 0;
            // Reads the backing field, which the setter on the previous line has just assigned.
            MaxMachinesInWaitingList = maxMachinesInWaitingListEnabled
                ? settings.MaxMachinesInWaitingList
                : 0;
            NightReserveEnabled = settings.NightReserveEnabled;
            // When night reserve is off, the from and to times are shown as zero rather than the
            // stored values.
            NightReserveFrom = NightReserveEnabled ? settings.NightReserveFrom : TimeSpan.Zero;
            NightReserveTo = NightReserveEnabled ? settings.NightReserveTo : TimeSpan.Zero;
            // A zero TimeSpan means prolongation is off. Otherwise the duration is shown through
            // ToTotalHours; for example, 2 hours shows as 2.
            ProlongReservationDurationEnabled = settings.ProlongReservationDuration != TimeSpan.Zero;
            ProlongReservationDuration = ProlongReservationDurationEnabled
                ? settings.ProlongReservationDuration.ToTotalHours()
                : 0;
            TakeMachineTimeout = settings.TakeMachineTimeout.ToTotalMinutes();
            InactivityTimeout = settings.InactivityTimeout.ToTotalMinutes();
            ZeroBalanceTimeout = settings.ZeroBalanceTimeout.ToTotalMinutes();
            SlowPlayTimeoutEnabled = settings.SlowPlayTimeoutEnabled;
            // While slow play is off, all three slow-play fields are shown as 0.
            SlowPlayMinSpins = SlowPlayTimeoutEnabled ? settings.SlowPlayMinSpins : 0;
            SlowPlayTimeout = SlowPlayTimeoutEnabled
                ? settings.SlowPlayTimeout.ToTotalMinutes()
                : 0;
            SlowPlayTimeBeforeWarning = SlowPlayTimeoutEnabled
                ? settings.SlowPlayTimeBeforeWarning.ToTotalMinutes()
                : 0;
            // A new child view model is built on every load, so any row edits made before a reload
            // are dropped.
            ReservationViewModel = new ReservationViewModel(settings.Durations);
        }

        protected override async Task Save()
        {
            // Each property is written back in its storage unit. Disabled features are stored as
            // zero values, matching how Init reads them.
            settings.MaxOccupiedAndReserved = MaxOccupiedAndReserved;
            settings.MaxMachinesInWaitingList = MaxMachinesInWaitingListEnabled
                ? MaxMachinesInWaitingList
                : 0;
            settings.NightReserveEnabled = NightReserveEnabled;
            settings.NightReserveFrom = NightReserveEnabled
                ? NightReserveFrom
                : TimeSpan.Zero;
            settings.NightReserveTo = NightReserveEnabled
                ? NightReserveTo
                : TimeSpan.Zero;
            // Hours are converted back with FromHours. For example, 2 becomes a TimeSpan of 2
            // hours.
            settings.ProlongReservationDuration = ProlongReservationDurationEnabled
                ? TimeSpan.FromHours(ProlongReservationDuration)
                : TimeSpan.Zero;
            settings.TakeMachineTimeout = TimeSpan.FromMinutes(TakeMachineTimeout);
            settings.InactivityTimeout = TimeSpan.FromMinutes(InactivityTimeout);
            settings.ZeroBalanceTimeout = TimeSpan.FromMinutes(ZeroBalanceTimeout);
            settings.SlowPlayTimeoutEnabled = SlowPlayTimeoutEnabled;
            settings.SlowPlayMinSpins = SlowPlayTimeoutEnabled ? SlowPlayMinSpins : 0;
            settings.SlowPlayTimeout = SlowPlayTimeoutEnabled
                ? TimeSpan.FromMinutes(SlowPlayTimeout)
                : TimeSpan.Zero;
            settings.SlowPlayTimeBeforeWarning = SlowPlayTimeoutEnabled
                ? TimeSpan.FromMinutes(SlowPlayTimeBeforeWarning)
                : TimeSpan.Zero;
            // Rows are saved in their current order, which AddReservation keeps sorted by
            // MinSpins. SlotReservationDuration takes its arguments as (MinSpins, MaxSpins,
            // duration), an order different from the row view model's constructor.
            var durations = ReservationViewModel.Reservations
                .Select(reservation => new SlotReservationDuration(reservation.MinSpins, reservation.MaxSpins, TimeSpan.FromMinutes(reservation.Duration)))
                .ToList();
            settings.SetDurations(durations);
            
            // The result of service.Save is handed to OnSave.
            OnSave(await service.Save(settings));
        }

        /// <summary>
        /// Each rule rejects only a value of exactly zero. Rules for optional fields apply only
        /// while their Enabled flag is on.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(MaxOccupiedAndReserved) && MaxOccupiedAndReserved == 0)
            {
                yield return new ValidationError("Value must be positive");
            }

            if (propertyName == nameof(MaxMachinesInWaitingList) && MaxMachinesInWaitingListEnabled && MaxMachinesInWaitingList == 0)
            {
                yield return new ValidationError("Value must be positive");
            }

            if (propertyName == nameof(ProlongReservationDuration) && ProlongReservationDurationEnabled && ProlongReservationDuration == 0)
            {
                yield return new ValidationError("Value must be positive");
            }

            if (propertyName == nameof(TakeMachineTimeout) && TakeMachineTimeout == 0)
            {
                yield return new ValidationError("Value must be positive");
            }

            if (propertyName == nameof(InactivityTimeout) && InactivityTimeout == 0)
            {
                yield return new ValidationError("Value must be positive");
            }

            if (propertyName == nameof(ZeroBalanceTimeout) && ZeroBalanceTimeout == 0)
            {
                yield return new ValidationError("Value must be positive");
            }

            // Returning early here skips all slow-play rules while slow play is off. It comes
            // after the other checks so that they still run.
            if (!SlowPlayTimeoutEnabled)
            {
                yield break;
            }

            if (propertyName == nameof(SlowPlayMinSpins) && SlowPlayMinSpins == 0)
            {
                yield return new ValidationError("Value must be positive");
            }

            if (propertyName == nameof(SlowPlayTimeout) && SlowPlayTimeout == 0)
            {
                yield return new ValidationError("Value must be positive");
            }

            if (propertyName == nameof(SlowPlayTimeBeforeWarning))
            {
                if (SlowPlayTimeBeforeWarning == 0)
                {
                    yield return new ValidationError("Value must be positive");
                }

                // The warning must come strictly before the timeout. For example, a timeout of 10
                // with a warning of 10 fails, while a warning of 9 passes.
                if (SlowPlayTimeBeforeWarning >= SlowPlayTimeout)
                {
                    yield return new ValidationError("Value must be less than slow play timeout");
                }
            }
        }
    }
}
