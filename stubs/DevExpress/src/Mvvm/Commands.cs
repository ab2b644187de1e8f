// Stand-in for DevExpress MVVM commands: only the members this program calls.
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    /// <summary>
    /// A command whose Execute takes a parameter of type T.
    /// </summary>
    public interface ICommand<T> : ICommand
    {
        /// <summary>
        /// Runs the command with the given parameter.
        /// </summary>
        void Execute(T param);
    }

    /// <summary>
    /// A command that can be told to raise CanExecuteChanged.
    /// </summary>
    public interface IDelegateCommand : ICommand
    {
        /// <summary>
        /// Raises CanExecuteChanged so that bound controls ask CanExecute again.
        /// </summary>
        void RaiseCanExecuteChanged();
    }

    /// <summary>
    /// A command that runs a task and knows whether it is still running.
    /// </summary>
    public interface IAsyncCommand : IDelegateCommand
    {
        /// <summary>
        /// True while the command's task runs.
        /// </summary>
        bool IsExecuting { get; }
    }

    /// <summary>
    /// Converts a command parameter that came through ICommand to the command's parameter type.
    /// </summary>
    internal static class CommandParameter
    {
        public static T Convert<T>(object parameter)
        {
            if (parameter == null)
            {
                return default(T);
            }
            if (parameter is T typed)
            {
                return typed;
            }
            Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            TypeConverter converter = TypeDescriptor.GetConverter(target);
            if (converter.CanConvertFrom(parameter.GetType()))
            {
                return (T)converter.ConvertFrom(parameter);
            }
            return (T)System.Convert.ChangeType(parameter, target);
        }
    }

    /// <summary>
    /// A command that calls a delegate with a parameter of type T.
    /// </summary>
    public class DelegateCommand<T> : IDelegateCommand, ICommand<T>
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        /// <summary>
        /// Creates a command that can always run.
        /// </summary>
        public DelegateCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Creates a command that can run while canExecute returns true.
        /// </summary>
        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Raised when CanExecute may give another answer.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Tells whether the command can run with the given parameter.
        /// </summary>
        public bool CanExecute(T param)
        {
            return this.canExecute == null || this.canExecute(param);
        }

        /// <summary>
        /// Runs the command if it can run.
        /// </summary>
        public void Execute(T param)
        {
            if (!CanExecute(param))
            {
                return;
            }
            this.execute(param);
        }

        /// <summary>
        /// Raises CanExecuteChanged.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute(CommandParameter.Convert<T>(parameter));
        }

        void ICommand.Execute(object parameter)
        {
            Execute(CommandParameter.Convert<T>(parameter));
        }
    }

    /// <summary>
    /// A command that calls a delegate without a parameter.
    /// </summary>
    public class DelegateCommand : DelegateCommand<object>
    {
        /// <summary>
        /// Creates a command that can always run.
        /// </summary>
        public DelegateCommand(Action execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Creates a command that can run while canExecute returns true.
        /// </summary>
        public DelegateCommand(Action execute, Func<bool> canExecute)
            : base(
                execute == null ? null : new Action<object>(_ => execute()),
                canExecute == null ? null : new Func<object, bool>(_ => canExecute()))
        {
        }
    }

    /// <summary>
    /// A command that runs a task with a parameter of type T; it cannot run again while the task runs.
    /// </summary>
    public class AsyncCommand<T> : IAsyncCommand, ICommand<T>
    {
        private readonly Func<T, Task> execute;
        private readonly Func<T, bool> canExecute;

        /// <summary>
        /// Creates a command that can run whenever it is not running.
        /// </summary>
        public AsyncCommand(Func<T, Task> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Creates a command that can run while canExecute returns true and it is not running.
        /// </summary>
        public AsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Raised when CanExecute may give another answer.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// True while the command's task runs.
        /// </summary>
        public bool IsExecuting { get; private set; }

        /// <summary>
        /// Tells whether the command can run: not running and allowed by canExecute.
        /// </summary>
        public bool CanExecute(T param)
        {
            return !IsExecuting && (this.canExecute == null || this.canExecute(param));
        }

        /// <summary>
        /// Starts the task if the command can run.
        /// </summary>
        public async void Execute(T param)
        {
            if (!CanExecute(param))
            {
                return;
            }
            IsExecuting = true;
            RaiseCanExecuteChanged();
            try
            {
                await this.execute(param);
            }
            finally
            {
                IsExecuting = false;
                RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Raises CanExecuteChanged.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute(CommandParameter.Convert<T>(parameter));
        }

        void ICommand.Execute(object parameter)
        {
            Execute(CommandParameter.Convert<T>(parameter));
        }
    }

    /// <summary>
    /// A command that runs a task without a parameter.
    /// </summary>
    public class AsyncCommand : AsyncCommand<object>
    {
        /// <summary>
        /// Creates a command that can run whenever it is not running.
        /// </summary>
        public AsyncCommand(Func<Task> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Creates a command that can run while canExecute returns true and it is not running.
        /// </summary>
        public AsyncCommand(Func<Task> execute, Func<bool> canExecute)
            : base(
                execute == null ? null : new Func<object, Task>(_ => execute()),
                canExecute == null ? null : new Func<object, bool>(_ => canExecute()))
        {
        }
    }
}
