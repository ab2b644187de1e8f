using System;
using System.Windows.Input;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Mvvm {
    /// <summary>
    /// A command that runs an action, when its condition (if any) allows. Files that also import
    /// DevExpress.Mvvm name the one they mean by an alias.
    /// </summary>
    public class DelegateCommand : ICommand {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public DelegateCommand(Action execute, Func<bool> canExecute = null) {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) {
            return canExecute?.Invoke() ?? true;
        }

        public void Execute(object parameter) {
            if (CanExecute(parameter)) {
                execute();
            }
        }

        public void RaiseCanExecuteChanged() {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
