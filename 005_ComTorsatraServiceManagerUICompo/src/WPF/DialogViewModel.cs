/*
 * SaveCommand validates the whole model and sets DialogResult to true when it is valid, or resets
 * DialogResult to null when any check fails.
 */
using System.Windows.Input;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    public class DialogViewModel : BaseValidateViewModel {
        public DialogViewModel() {
            SaveCommand = new DelegateCommand(Save);
        }

        public ICommand SaveCommand { get; }

        private bool? dialogResult;
        public bool? DialogResult {
            get => dialogResult;
            set => SetPropertyValue(ref dialogResult, value);
        }

        protected virtual void Save() {
            if (Validate()) {
                DialogResult = true;
            }
            else {
                DialogResult = null;
            }
        }
    }
}
