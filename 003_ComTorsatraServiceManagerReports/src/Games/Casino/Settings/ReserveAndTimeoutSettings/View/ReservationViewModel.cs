/*
 * Edits a list of reservation rows, each covering a spin range from MinSpins to an optional
 * MaxSpins with a duration in whole minutes. Adding a row either updates the duration of the row
 * with the same MinSpins or inserts a new row. After an insert, the list is re-sorted by MinSpins
 * and the MaxSpins of the neighbouring rows are rewritten so that the ranges meet without gaps.
 * Removing a row hands its MaxSpins to the row before it. Validation runs only inside
 * AddReservation, because the isAdding flag switches it on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Utils;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings.View
{
    internal class ReservationViewModel : BaseValidateViewModel
    {
        private int spinsToAdd;
        private int durationToAdd;
        private ObservableCollection<SlotReservationDurationsViewModel> reservations;
        /// <summary>
        /// ValidateProperty checks nothing unless this flag is true, so the add fields are checked
        /// only when the add command runs and not on every edit.
        /// </summary>
        private bool isAdding;
        
        public ReservationViewModel(IReadOnlyList<SlotReservationDuration> reservations)
        {
            // Durations are shown in whole minutes through ToTotalMinutes. The owning view model
            // turns them back with TimeSpan.FromMinutes on save.
            this.reservations = new ObservableCollection<SlotReservationDurationsViewModel>(reservations.Select(duration => new SlotReservationDurationsViewModel(duration.Duration.ToTotalMinutes(), duration.MaxSpins, duration.MinSpins)));
            AddReservationCommand = new DelegateCommand(AddReservation);
            RemoveReservationCommand = new DelegateCommand<SlotReservationDurationsViewModel>(RemoveReservation);
        }

        public ICommand AddReservationCommand { get; }
        public ICommand RemoveReservationCommand { get; }
        public int SpinsToAdd { get => spinsToAdd;
            set => SetPropertyValue(ref spinsToAdd, value);
        }

        public int DurationToAdd { get => durationToAdd;
            set => SetPropertyValue(ref durationToAdd, value);
        }

        public ObservableCollection<SlotReservationDurationsViewModel> Reservations { get => reservations;
            set => SetPropertyValue(ref reservations, value);
        }

        private void AddReservation()
        {
            // The flag must wrap the Validate call exactly: if it were left set, ordinary property
            // edits would also produce errors.
            isAdding = true;
            var isValid = Validate();
            isAdding = false;

            if (!isValid)
            {
                return;
            }

            // A matching MinSpins updates only the duration. The existing row's MaxSpins and its
            // neighbours stay as they were.
            var existing = Reservations.FirstOrDefault(r => r.MinSpins == SpinsToAdd);
            if (existing != null)
            {
                existing.Duration = DurationToAdd;
                return;
            }

            var reservation = new SlotReservationDurationsViewModel(DurationToAdd, null, SpinsToAdd);
            Reservations.Add(reservation);
            // Replacing the collection with a sorted copy, instead of sorting in place, raises the
            // change notification for Reservations. For example, with rows starting at 1 and 10,
            // adding 5 gives the order 1, 5, 10, and the new row lands at index 1.
            Reservations = new ObservableCollection<SlotReservationDurationsViewModel>(Reservations.OrderBy(r => r.MinSpins));

            var index = Reservations.IndexOf(reservation);
            if (index > 0)
            {
                // In the example, the row starting at 1 gets MaxSpins 4, which overwrites its
                // previous upper bound.
                Reservations[index - 1].MaxSpins = reservation.MinSpins - 1;
            }

            if (index < Reservations.Count - 1)
            {
                // In the example, the new row gets MaxSpins 9. A row inserted last keeps a null
                // MaxSpins, so it has no upper bound.
                reservation.MaxSpins = Reservations[index + 1].MinSpins - 1;
            }
        }

        /// <summary>
        /// For example, removing the range 5–9 between 1–4 and 10 onward turns the first row into
        /// 1–9. Removing the last row passes on its null bound, and removing the first row (index
        /// 0) changes no other row.
        /// </summary>
        private void RemoveReservation(SlotReservationDurationsViewModel reservation)
        {
            var index = Reservations.IndexOf(reservation);
            Reservations.Remove(reservation);
            if (index > 0)
            {
                Reservations[index - 1].MaxSpins = reservation.MaxSpins;
            }
        }

        /// <summary>
        /// Only SpinsToAdd is checked: it must be at least 1 while an add is in progress.
        /// DurationToAdd has no rule here.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (!isAdding)
            {
                yield break;
            }

            if (propertyName == nameof(SpinsToAdd) && SpinsToAdd < 1)
            {
                yield return new ValidationError("Value must be positive");
            }
        }
    }
}
