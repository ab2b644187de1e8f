using System;

namespace Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common
{
    /// <summary>
    /// One value of a form that can tell whether the user changed it.
    /// </summary>
    public class ChangedValue
    {
        private readonly Func<bool> changedPredicate;

        /// <summary>
        /// The predicate compares the current value with the loaded one.
        /// </summary>
        public ChangedValue(Func<bool> changedPredicate)
        {
            this.changedPredicate = changedPredicate ?? throw new ArgumentNullException(nameof(changedPredicate));
        }

        public bool Changed()
        {
            return changedPredicate();
        }
    }
}
