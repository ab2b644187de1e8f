// Stand-in for DevExpress MVVM behaviours (DevExpress.Mvvm.UI.Interactivity): only the members this program calls.
using System;
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity
{
    /// <summary>
    /// A behaviour as Interaction.Behaviors holds it. It is a Freezable so that bindings on its
    /// properties find the DataContext of the element it is attached to.
    /// </summary>
    public abstract class Behavior : Freezable
    {
        /// <summary>
        /// Attaches the behaviour to an object.
        /// </summary>
        public abstract void Attach(DependencyObject obj);

        /// <summary>
        /// Detaches the behaviour from its object.
        /// </summary>
        public abstract void Detach();

        /// <summary>
        /// Creates a new behaviour of the same type, as Freezable copies need.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    /// <summary>
    /// A behaviour attached to one object of type T; derived classes hook its events in OnAttached
    /// and unhook them in OnDetaching.
    /// </summary>
    public abstract class Behavior<T> : Behavior
        where T : DependencyObject
    {
        /// <summary>
        /// The object the behaviour is attached to, or null.
        /// </summary>
        protected T AssociatedObject { get; private set; }

        /// <summary>
        /// Attaches the behaviour to an object of type T.
        /// </summary>
        public override void Attach(DependencyObject obj)
        {
            if (ReferenceEquals(obj, AssociatedObject))
            {
                return;
            }
            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("The behavior is already attached.");
            }
            AssociatedObject = (T)obj;
            OnAttached();
        }

        /// <summary>
        /// Detaches the behaviour from its object.
        /// </summary>
        public override void Detach()
        {
            if (AssociatedObject == null)
            {
                return;
            }
            OnDetaching();
            AssociatedObject = null;
        }

        /// <summary>
        /// Called after the behaviour was attached.
        /// </summary>
        protected virtual void OnAttached()
        {
        }

        /// <summary>
        /// Called before the behaviour is detached.
        /// </summary>
        protected virtual void OnDetaching()
        {
        }
    }
}
