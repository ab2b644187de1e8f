// Stand-in for DevExpress EventToCommand (DevExpress.Mvvm.UI): only the members this program's views use.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Mvvm.UI
{
    /// <summary>
    /// Runs Command (with CommandParameter) whenever the named event of the element it is attached
    /// to is raised, if the command can run.
    /// </summary>
    public class EventToCommand : Behavior<DependencyObject>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(EventToCommand));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(EventToCommand));

        private Delegate handler;
        private EventInfo subscribed;

        public string EventName { get; set; }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        protected override void OnAttached()
        {
            subscribed = AssociatedObject.GetType().GetEvent(EventName)
                         ?? throw new InvalidOperationException($"{AssociatedObject.GetType().Name} has no event {EventName}.");
            var invoke = GetType().GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic);
            handler = Delegate.CreateDelegate(subscribed.EventHandlerType, this, invoke);
            subscribed.AddEventHandler(AssociatedObject, handler);
        }

        protected override void OnDetaching()
        {
            subscribed?.RemoveEventHandler(AssociatedObject, handler);
            subscribed = null;
        }

        /// <summary>
        /// The command always receives CommandParameter and never the event arguments. This stub
        /// has no counterpart of DevExpress PassEventArgsToCommand or EventArgsConverter, which can
        /// pass the event arguments instead.
        /// </summary>
        private void OnEvent(object sender, EventArgs e)
        {
            var command = Command;
            if (command != null && command.CanExecute(CommandParameter))
            {
                command.Execute(CommandParameter);
            }
        }
    }
}
