namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Items {
    /// <summary>
    /// A keyed item of a list with its display text, a check mark and an enabled state.
    /// </summary>
    public class ItemViewModel<T> : BaseViewModel {
        private bool isSelected;
        private bool isEnabled;

        /// <summary>
        /// An item whose text a subclass sets.
        /// </summary>
        public ItemViewModel(T key)
            : this(key, null) {
        }

        public ItemViewModel(T key, string value)
            : this(key, value, false, true) {
        }

        public ItemViewModel(T key, string value, bool isSelected, bool isEnabled) {
            Key = key;
            Value = value;
            this.isSelected = isSelected;
            this.isEnabled = isEnabled;
        }

        public T Key { get; }

        /// <summary>
        /// The text the item is shown with.
        /// </summary>
        public string Value { get; protected set; }

        public bool IsSelected {
            get => isSelected;
            set => SetPropertyValue(ref isSelected, value);
        }

        public bool IsEnabled {
            get => isEnabled;
            set => SetPropertyValue(ref isEnabled, value);
        }

        public override string ToString() {
            return Value;
        }
    }
}
