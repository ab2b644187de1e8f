namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Items {
    /// <summary>
    /// A keyed item of a list with a caption, a check mark and an enabled state.
    /// </summary>
    public class ItemViewModel<T> : BaseViewModel {
        private bool isSelected;
        private bool isEnabled;

        public ItemViewModel(T key, string caption, bool isSelected, bool isEnabled) {
            Key = key;
            Caption = caption;
            this.isSelected = isSelected;
            this.isEnabled = isEnabled;
        }

        public T Key { get; }

        public string Caption { get; }

        public bool IsSelected {
            get => isSelected;
            set => SetPropertyValue(ref isSelected, value);
        }

        public bool IsEnabled {
            get => isEnabled;
            set => SetPropertyValue(ref isEnabled, value);
        }

        public override string ToString() {
            return Caption;
        }
    }
}
