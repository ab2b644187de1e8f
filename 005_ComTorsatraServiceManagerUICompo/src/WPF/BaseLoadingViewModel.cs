/*
 * Adds a loading flag and closing events to the validating view model. CloseCommand calls Close,
 * which raises CloseInvoked, while Closed is raised with this model when ICloseViewModel.OnClosed
 * is called.
 */
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    public abstract class BaseLoadingViewModel : BaseValidateViewModel, ICloseViewModel {
        public event System.Action CloseInvoked;
        public event System.Action<BaseViewModel> Closed;

        protected BaseLoadingViewModel() {
            CloseCommand = new DelegateCommand(Close);
        }

        public DelegateCommand CloseCommand { get; }

        private bool isLoading;
        public bool IsLoading {
            get => isLoading;
            set {
                // OnIsLoading runs only when the value actually changes, and the change is also
                // validated like any other property.
                if (SetPropertyValue(ref isLoading, value)) {
                    OnIsLoading(value);
                }
            }
        }

        protected virtual void OnIsLoading(bool value) { }

        protected virtual void Close() {
            CloseInvoked?.Invoke();
        }

        void ICloseViewModel.OnClosed() {
            Closed?.Invoke(this);
        }
    }
}
