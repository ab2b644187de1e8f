// Stand-in for DevExpress MVVM behaviours (DevExpress.Mvvm.UI.Interactivity): only the members this program calls.
using System;
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity
{
    /// <summary>
    /// A behaviour attached to one object of type T; derived classes hook its events in OnAttached
    /// and unhook them in OnDetaching.
    /// </summary>
    public abstract class Behavior<T> : DependencyObject
        where T : DependencyObject
    {
        /// <summary>
        /// The object the behaviour is attached to, or null.
        /// </summary>
        protected T AssociatedObject { get; private set; }

        /// <summary>
        /// Attaches the behaviour to an object of type T.
        /// </summary>
        public void Attach(DependencyObject obj)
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
        public void Detach()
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
