/*
 * Holds one bindable reservation row: a MinSpins lower bound, a MaxSpins upper bound that is null
 * when no later row sets it, and a Duration in whole minutes. Each setter raises change
 * notification, so rows update on screen when ReservationViewModel rewrites a neighbour's
 * MaxSpins.
 */
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings.View
{
    internal class SlotReservationDurationsViewModel : BaseViewModel
    {
        private long duration;
        private int? maxSpins;
        private int minSpins;

        /// <summary>
        /// The parameter order is (duration, maxSpins, minSpins), which differs from the
        /// SlotReservationDuration constructor.
        /// </summary>
        public SlotReservationDurationsViewModel(long duration, int? maxSpins, int minSpins)
        {
            Duration = duration;
            MaxSpins = maxSpins;
            MinSpins = minSpins;
        }

        public long Duration { get => duration;
            set => SetPropertyValue(ref duration, value);
        }

        public int? MaxSpins { get => maxSpins;
            set => SetPropertyValue(ref maxSpins, value);
        }

        public int MinSpins { get => minSpins;
            set => SetPropertyValue(ref minSpins, value);
        }
    }
}
