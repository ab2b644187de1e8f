/*
 * Merges several ChangedValueControlGroup instances into one changed flag. It takes over each
 * group's ValueChanged callback. Its own ValueChanged reports whether at least one group's
 * predicate says the value changed. It can also force or recompute the style of every group at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common
{
    public class ChangedValueControlGroups
    {
        private readonly ICollection<ChangedValueControlGroup> changedValueControlGroups;
        
        public Action<bool> ValueChanged;

        public ChangedValueControlGroups(params ChangedValueControlGroup[] changedValueControlGroups)
        {
            this.changedValueControlGroups = new List<ChangedValueControlGroup>(changedValueControlGroups.Length);

            foreach (var g in changedValueControlGroups)
            {
                // Assignment rather than += replaces any callback already set. A group added to a
                // second collection therefore reports only to that later collection.
                g.ValueChanged = GroupValueChanged;
                this.changedValueControlGroups.Add(g);
            }
        }

        /// <summary>
        /// Forces every group to the same style without consulting the predicates, then reports
        /// that flag.
        /// </summary>
        public void SetChangedValueStyles(bool changed)
        {
            foreach (var group in changedValueControlGroups)
            {
                group.SetChangedValueStyle(changed);
            }

            if (ValueChanged != null)
            {
                ValueChanged(changed);
            }
        }

        private void GroupValueChanged()
        {
            if (ValueChanged != null)
            {
                // Count(...) > 0 runs every group's predicate instead of stopping at the first
                // true.
                var changed = changedValueControlGroups.Count(group => group.CheckValue()) > 0;

                ValueChanged(changed);
            }
        }
        
        public void CheckAndSetChangedValueStyles()
        {
            // Count is used here so every group is restyled even after one has reported a change;
            // Any would skip the remaining groups.
            var changed = changedValueControlGroups.Count(group => group.CheckAndSetChangedValueStyle()) > 0;

            if (ValueChanged != null)
            {
                ValueChanged(changed);
            }
        }
    }
}
