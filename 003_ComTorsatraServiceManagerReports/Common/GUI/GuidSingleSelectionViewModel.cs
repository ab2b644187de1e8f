using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Common.GUI
{
    /// <summary>
    /// A choice of one object among those of a list keyed by server ids, with commands that create
    /// a new object, or edit or view the chosen one; what they open is the subclass's.
    /// </summary>
    public abstract class GuidSingleSelectionViewModel<T> : BaseValidateViewModel where T : GuidItemViewModel
    {
        private ObservableCollection<T> items = new ObservableCollection<T>();
        private T selectedItem;
        private bool createEnabled;
        private bool editEnabled;
        private bool viewEnabled;

        protected GuidSingleSelectionViewModel()
        {
            AddCommand = new DelegateCommand(OnAdd, () => CreateEnabled && !IsReadOnly);
            EditCommand = new DelegateCommand(() => OnEdit(SelectedItem), () => EditEnabled && !IsReadOnly && SelectedItem != null && SelectedItem.IsEditable);
            ViewCommand = new DelegateCommand(() => OnView(SelectedItem), () => ViewEnabled && SelectedItem != null);
        }

        public DelegateCommand AddCommand { get; }

        public DelegateCommand EditCommand { get; }

        public DelegateCommand ViewCommand { get; }

        public ObservableCollection<T> Items
        {
            get => items;
            set => SetPropertyValue(ref items, value);
        }

        public T SelectedItem
        {
            get => selectedItem;
            set
            {
                if (SetPropertyValue(ref selectedItem, value))
                {
                    OnPropertyChanged(nameof(SelectedKey));
                    RaiseCommandsChanged();
                }
            }
        }

        /// <summary>
        /// The id of the chosen item; setting an id no item has clears the choice.
        /// </summary>
        public BLBaseGUID SelectedKey
        {
            get => SelectedItem?.Key;
            set => SelectedItem = value == null ? null : Items?.FirstOrDefault(item => Equals(item.Key, value));
        }

        public bool CreateEnabled
        {
            get => createEnabled;
            set
            {
                SetPropertyValue(ref createEnabled, value);
                RaiseCommandsChanged();
            }
        }

        public bool EditEnabled
        {
            get => editEnabled;
            set
            {
                SetPropertyValue(ref editEnabled, value);
                RaiseCommandsChanged();
            }
        }

        public bool ViewEnabled
        {
            get => viewEnabled;
            set
            {
                SetPropertyValue(ref viewEnabled, value);
                RaiseCommandsChanged();
            }
        }

        protected abstract void OnAdd();

        protected abstract void OnEdit(T item);

        protected abstract void OnView(T item);

        /// <summary>
        /// Adds a new object's item, and chooses it unless select is cleared (e.g. when another
        /// selector created it).
        /// </summary>
        protected void AddNewItem(T item, bool select = true)
        {
            if (Items == null)
            {
                Items = new ObservableCollection<T>();
            }

            Items.Add(item);
            if (select)
            {
                SelectedItem = item;
            }
        }

        /// <summary>
        /// Shows the item of an edited object under its new name; null when no item has the id.
        /// </summary>
        protected T UpdateItem(BLBaseGUID key, string name, bool editable = true)
        {
            var item = Items?.FirstOrDefault(i => Equals(i.Key, key));
            if (item != null)
            {
                item.Rename(name);
                item.IsEditable = editable;
                RaiseCommandsChanged();
            }

            return item;
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            yield break;
        }

        private void RaiseCommandsChanged()
        {
            AddCommand?.RaiseCanExecuteChanged();
            EditCommand?.RaiseCanExecuteChanged();
            ViewCommand?.RaiseCanExecuteChanged();
        }
    }
}
