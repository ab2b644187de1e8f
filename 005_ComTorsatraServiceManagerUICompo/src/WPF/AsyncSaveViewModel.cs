using System;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.Helpers;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    /// <summary>
    /// Screen whose save is an asynchronous call: it validates, saves while showing the loading state,
    /// and closes when the save reports success.
    /// </summary>
    public abstract class AsyncSaveViewModel : BaseLoadingViewModel {
        private bool saveEnabled;

        protected AsyncSaveViewModel() {
            saveEnabled = true;
            SaveCommand = new DelegateCommand(OnSaveCommand, CanSave);
        }

        public DelegateCommand SaveCommand { get; }

        /// <summary>
        /// Raised with the outcome of each save, before a successful one closes the screen.
        /// </summary>
        public event Action<bool> Saved;

        /// <summary>
        /// Whether saving is allowed at all, for instance false for a read-only object.
        /// </summary>
        public bool SaveEnabled {
            get => saveEnabled;
            set {
                if (SetPropertyValue(ref saveEnabled, value)) {
                    SaveCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Saving is disabled while loading or saving.
        /// </summary>
        private bool CanSave() {
            return SaveEnabled && !IsLoading;
        }

        protected override void OnIsLoading(bool value) {
            SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Errors of the save are shown, not thrown, because a command handler has no caller to
        /// catch them.
        /// </summary>
        private async void OnSaveCommand() {
            IsLoading = true;
            try {
                await SaveInternal();
            }
            catch (Exception e) {
                MessageHelper.ProcessError(e);
            }
            finally {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Saves only valid input.
        /// </summary>
        protected virtual async Task SaveInternal() {
            if (Validate()) {
                await Save();
            }
        }

        protected abstract Task Save();

        /// <summary>
        /// Called by Save with the server's answer; Saved hears it, and a successful save closes the screen.
        /// </summary>
        protected void OnSave(bool saved) {
            Saved?.Invoke(saved);
            if (saved) {
                Close();
            }
        }
    }
}
