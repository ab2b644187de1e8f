/*
 * Owns the Items collection for grid view models. Every change to it re-queries command state
 * through the overridable CheckCommands hook, which does nothing here.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    /// <summary>
    /// Baseclass for viewmodels that display a 'selectable grid'
    /// </summary>
    public abstract class SelectionViewModel<T> : BaseValidateViewModel where T : BaseViewModel {
        public SelectionViewModel() {
            // Assigning through the private setter also validates the Items property.
            Items = new ObservableCollection<T>();
            Items.CollectionChanged += OnItemsCollectionChanged;
        }

        private ObservableCollection<T> items;
        public ObservableCollection<T> Items {
            get => items;
            private set => SetPropertyValue(ref items, value);
        }

        protected virtual void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            CheckCommands();
        }

        protected virtual void CheckCommands() { }
    }
}
