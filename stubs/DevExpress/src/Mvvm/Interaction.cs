// Stand-in for DevExpress MVVM behaviour attachment (DevExpress.Mvvm.UI.Interaction): the attached Behaviors collection that XAML fills.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Mvvm.UI
{
    /// <summary>
    /// Holds the behaviours of an element: XAML adds them to Interaction.Behaviors, code to
    /// Interaction.GetBehaviors(element).
    /// </summary>
    public static class Interaction
    {
        /// <summary>
        /// Registered under another name than Behaviors, so that XAML reaches the collection through
        /// GetBehaviors, which creates it.
        /// </summary>
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("BehaviorCollection", typeof(BehaviorCollection), typeof(Interaction));

        /// <summary>
        /// The behaviours of an element; the collection is created on first use.
        /// </summary>
        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
                behaviors.Attach(obj);
            }

            return behaviors;
        }
    }

    /// <summary>
    /// The behaviours of one element: a behaviour is attached to the element when it is added and
    /// detached when it is removed.
    /// </summary>
    public class BehaviorCollection : FreezableCollection<Behavior>
    {
        private readonly List<Behavior> attached = new List<Behavior>();
        private DependencyObject owner;

        /// <summary>
        /// Creates an empty collection that follows its own changes.
        /// </summary>
        public BehaviorCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        /// <summary>
        /// Attaches the collection, and so its behaviours, to an element.
        /// </summary>
        internal void Attach(DependencyObject obj)
        {
            owner = obj;
            Update();
        }

        /// <summary>
        /// Creates a new empty collection, as Freezable copies need.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Update();
        }

        /// <summary>
        /// Detaches the behaviours no longer in the collection and attaches the new ones.
        /// </summary>
        private void Update()
        {
            foreach (var behavior in attached.Where(b => !Contains(b)).ToList())
            {
                behavior.Detach();
                attached.Remove(behavior);
            }

            if (owner == null)
            {
                return;
            }

            foreach (var behavior in this.Where(b => !attached.Contains(b)).ToList())
            {
                behavior.Attach(owner);
                attached.Add(behavior);
            }
        }
    }
}
