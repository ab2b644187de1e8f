/*
 * Edits a usage-per-period limit: SetValue loads a stored BLUsagePerPeriod into Count, Length and
 * PeriodUnitType, GetValue builds one back from them, and SetOldValue compares that result with an
 * earlier version to set IsChanged.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits
{
    /// <summary>
    /// The limit of usages per period: a count, the period's length and its unit.
    /// </summary>
    public class MaxUsagePerPeriodLimitViewModel : LimitViewModel
    {
        public MaxUsagePerPeriodLimitViewModel(IReadOnlyDictionary<BLBaseGUID, string> periodUnitTypeNames)
        {
            // The unit choices are built once, from the names passed in.
            PeriodUnitTypes = ComboUtils.GetGuidItemViewModels(periodUnitTypeNames);
        }

        public ObservableCollection<GuidItemViewModel> PeriodUnitTypes { get; }

        private long count;

        public long Count
        {
            get => count;
            set => SetPropertyValue(ref count, value);
        }

        /// <summary>
        /// Starts at 1, so a limit switched on without a stored value spans one unit.
        /// </summary>
        private int length = 1;

        public int Length
        {
            get => length;
            set => SetPropertyValue(ref length, value);
        }

        private BLBaseGUID periodUnitType;

        public BLBaseGUID PeriodUnitType
        {
            get => periodUnitType;
            set => SetPropertyValue(ref periodUnitType, value);
        }

        /// <summary>
        /// Shows a stored limit; null leaves the limit off.
        /// </summary>
        public void SetValue(BLUsagePerPeriod value)
        {
            IsChecked = value != null;
            // On null the fields keep their earlier values, and GetValue reuses them if the box is
            // ticked later.
            if (value != null)
            {
                Count = value.Count;
                Length = value.Length;
                PeriodUnitType = value.PeriodUnitType;
            }
        }

        /// <summary>
        /// The limit to store; null while it is off.
        /// </summary>
        public BLUsagePerPeriod GetValue()
        {
            return IsChecked ? new BLUsagePerPeriod { Count = Count, Length = Length, PeriodUnitType = PeriodUnitType } : null;
        }

        public void SetOldValue(BLUsagePerPeriod oldValue)
        {
            // A limit that is off now and had no earlier value counts as unchanged, because static
            // Equals treats two nulls as equal; otherwise count, length and unit are compared.
            IsChanged = !Equals(GetValue(), oldValue);
        }
    }
}
