/*
 * Holds a casino game's player options for display and editing, and converts them back into a
 * settings parameter. The constructor reads a CasinoGameSettingsParameter and hides the payout and
 * autoplay sections when their source values are null. GetParameters then rebuilds a parameter,
 * leaving hidden sections null, so data that was absent stays absent. Turning autoplay on or off
 * makes the three autoplay item view models editable or read only. Validation only checks the
 * minimum reel spin time.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.View
{
    public class CasinoParametersViewModel : BaseValidateViewModel
    {
        /// <summary>
        /// Inclusive bounds for MinimumReelSpinTime: 1000 and 10000 pass, 999 and 10001 fail, and
        /// null is not checked.
        /// </summary>
        private const int MinimumReelSpinTimeMinValue = 1000;
        private const int MinimumReelSpinTimeMaxValue = 10000;

        private AutoplayItemViewModel maximumSpins;
        private bool? doubleUpEnabled;
        private bool autoplayEnabled;
        private int? minimumReelSpinTime;
        private int selectedPayoutPercent;
        private AutoplayLimitItemViewModel totalLossLimits;
        private AutoplayLimitItemViewModel singleWinLimits;
        private bool autoplayVisible;
        private bool payoutPercentVisible;
        private ObservableCollection<int> payoutPercentList;

        public CasinoParametersViewModel(CasinoGameSettingsParameter parameter)
        {
            // With no payout percent, the list and selection keep their defaults (null and 0), and
            // GetParameters does not send them.
            PayoutPercentVisible = parameter.PayoutPercent != null;
            if (PayoutPercentVisible)
            {
                int payoutPercent = parameter.PayoutPercent!.Value;
                // With no available values, the list holds only the current value, for example 95
                // becomes {95}, so the selection still has an entry to match.
                PayoutPercentList = parameter.AvailablePayoutPercent == null
                    ? new ObservableCollection<int> {payoutPercent}
                    : new ObservableCollection<int>(parameter.AvailablePayoutPercent);
                SelectedPayoutPercent = payoutPercent;
            }

            MinimumReelSpinTime = parameter.MinimumReelSpinTime;
            DoubleUpEnabled = parameter.DoubleUp;
            CasinoAutoplayParameters? autoplay = parameter.Autoplay;
            AutoplayVisible = autoplay != null;
            if (autoplay != null)
            {
                // Missing autoplay parts get empty item view models, so SetAutoplayReadOnly and
                // GetAutoplayParameters can use them without null checks.
                MaximumSpins = autoplay.MaximumSpins == null ? new AutoplayItemViewModel() : new AutoplayItemViewModel(autoplay.MaximumSpins);
                TotalLossLimits = autoplay.TotalLossLimits == null
                    ? new AutoplayLimitItemViewModel()
                    : new AutoplayLimitItemViewModel(autoplay.TotalLossLimits);
                SingleWinLimits = autoplay.SingleWinLimits == null
                    ? new AutoplayLimitItemViewModel()
                    : new AutoplayLimitItemViewModel(autoplay.SingleWinLimits);
                AutoplayEnabled = autoplay.Enabled;
                // Needed because the AutoplayEnabled setter only updates read-only state on a
                // change. When Enabled is false, which is the field's default, the setter sees no
                // change and would leave the items editable.
                SetAutoplayReadOnly(!AutoplayEnabled);
            }

            // Read-only values kept for the view. WalletType is passed back unchanged in
            // GetParameters.
            WalletType = parameter.WalletType;
            CurrencyCode = parameter.CurrencyCode;
        }

        public bool PayoutPercentVisible
        {
            get => payoutPercentVisible;
            set => SetPropertyValue(ref payoutPercentVisible, value);
        }
        
        public bool AutoplayVisible
        {
            get => autoplayVisible;
            set => SetPropertyValue(ref autoplayVisible, value);
        }

        public int SelectedPayoutPercent
        {
            get => selectedPayoutPercent;
            set => SetPropertyValue(ref selectedPayoutPercent, value);
        }

        public ObservableCollection<int> PayoutPercentList
        {
            get => payoutPercentList;
            set => SetPropertyValue(ref payoutPercentList, value);
        }

        public int? MinimumReelSpinTime
        {
            get => minimumReelSpinTime;
            set => SetPropertyValue(ref minimumReelSpinTime, value);
        }

        public bool? DoubleUpEnabled
        {
            get => doubleUpEnabled;
            set => SetPropertyValue(ref doubleUpEnabled, value);
        }

        public string CurrencyCode { get; }

        public BLBaseGUID WalletType { get; }
        /// <summary>
        /// Each real change updates read-only state for the three autoplay items: enabled makes
        /// them editable, disabled locks them. This needs the items to exist, which the constructor
        /// only ensures when autoplay was supplied.
        /// </summary>
        public bool AutoplayEnabled
        {
            get => autoplayEnabled;
            set
            {
                if (SetPropertyValue(ref autoplayEnabled, value))
                {
                    SetAutoplayReadOnly(!AutoplayEnabled);
                }
            }
        }

        public AutoplayItemViewModel MaximumSpins
        {
            get => maximumSpins;
            set => SetPropertyValue(ref maximumSpins, value);
        }

        public AutoplayLimitItemViewModel TotalLossLimits
        {
            get => totalLossLimits;
            set => SetPropertyValue(ref totalLossLimits, value);
        }

        public AutoplayLimitItemViewModel SingleWinLimits
        {
            get => singleWinLimits;
            set => SetPropertyValue(ref singleWinLimits, value);
        }

        private void SetAutoplayReadOnly(bool isReadOnly)
        {
            MaximumSpins.IsReadOnly = isReadOnly;
            SingleWinLimits.IsReadOnly = isReadOnly;
            TotalLossLimits.IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// PayoutPercent is sent only when its section is shown: a hidden one (0) is none.
        /// </summary>
        public CasinoGameSettingsParameter GetParameters()
        {
            return new CasinoGameSettingsParameter
            {
                Autoplay = GetAutoplayParameters(),
                DoubleUp = DoubleUpEnabled,
                MinimumReelSpinTime = MinimumReelSpinTime,
                PayoutPercent = PayoutPercentVisible ? SelectedPayoutPercent : (int?)null,
                WalletType = WalletType
            };
        }

        /// <summary>
        /// Returns null when the section is hidden, which matches a source parameter that had no
        /// Autoplay. Otherwise it collects the enabled flag and each item's values.
        /// </summary>
        private CasinoAutoplayParameters? GetAutoplayParameters()
        {
            if (!AutoplayVisible)
            {
                return null;
            }
            return new CasinoAutoplayParameters
            {
                Enabled = AutoplayEnabled,
                MaximumSpins = MaximumSpins.GetValues(),
                SingleWinLimits = SingleWinLimits.GetLimit(),
                TotalLossLimits = TotalLossLimits.GetLimit(),
            };
        }

        /// <summary>
        /// Only MinimumReelSpinTime yields an error, and only when it has a value outside the
        /// 1000–10000 range.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(MinimumReelSpinTime))
            {
                if (MinimumReelSpinTime != null &&
                    (MinimumReelSpinTime < MinimumReelSpinTimeMinValue ||
                     MinimumReelSpinTime > MinimumReelSpinTimeMaxValue))
                {
                    yield return new ValidationError(
                        $"Value must be between {MinimumReelSpinTimeMinValue} and {MinimumReelSpinTimeMaxValue}");
                }
            }
        }
    }
}
