using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits
{
    /// <summary>
    /// The base of a promotional code's limit: a check box that switches the limit on, and the
    /// flags that show it enabled, visible and changed against an earlier version.
    /// </summary>
    public abstract class LimitViewModel : BaseValidateViewModel
    {
        private bool isChecked;

        public bool IsChecked
        {
            get => isChecked;
            set => SetPropertyValue(ref isChecked, value);
        }

        private bool isEnabled = true;

        public bool IsEnabled
        {
            get => isEnabled;
            set => SetPropertyValue(ref isEnabled, value);
        }

        private bool isVisible = true;

        public bool IsVisible
        {
            get => isVisible;
            set => SetPropertyValue(ref isVisible, value);
        }

        private bool isChanged;

        public bool IsChanged
        {
            get => isChanged;
            set => SetPropertyValue(ref isChanged, value);
        }

        public void SetReadOnly(bool value)
        {
            IsReadOnly = value;
        }
    }

    /// <summary>
    /// A limit holding one number.
    /// </summary>
    public abstract class NumberLimitViewModel : LimitViewModel
    {
        private long value;

        public long Value
        {
            get => value;
            set
            {
                if (SetPropertyValue(ref this.value, value))
                {
                    OnValueChanged();
                }
            }
        }

        protected virtual void OnValueChanged()
        {
        }

        /// <summary>
        /// Marks the limit changed when the earlier value (null: no limit) differs from the current one.
        /// </summary>
        public void SetOldValue(long? oldValue)
        {
            IsChanged = (IsChecked ? Value : default(long?)) != oldValue;
        }
    }
}
