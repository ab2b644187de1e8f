/*
 * SaveCommand is enabled only while not loading. It validates the whole model and stops on
 * failure; otherwise it calls the subclass Save, raises Saved and then calls Close, which raises
 * CloseInvoked.
 */
using System;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    public abstract class SaveViewModel : BaseLoadingViewModel {
        public DelegateCommand SaveCommand { get; }

        public event Action<SaveViewModel> Saved;

        protected SaveViewModel() {
            SaveCommand = new DelegateCommand(SaveInternal, OnSaveCommandEnabled);
        }

        private bool OnSaveCommandEnabled() {
            return !IsLoading;
        }

        protected abstract void Save();

        private void SaveInternal() {
            if (!Validate()) {
                return;
            }

            Save();
            Saved?.Invoke(this);
            Close();
        }
    }
}
