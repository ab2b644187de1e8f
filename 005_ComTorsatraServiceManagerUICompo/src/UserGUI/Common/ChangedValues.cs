/*
 * Collects ChangedValue items and reports whether any of them has changed. Changed stops at the
 * first item that reports true. Add appends more items after construction.
 */
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common
{
    public class ChangedValues
    {
        private readonly List<ChangedValue> changedValues;

        public ChangedValues(params ChangedValue[] changedValues)
        {
            // The List constructor copies the params array, so later edits to that array do not
            // affect this list.
            this.changedValues = new List<ChangedValue>(changedValues);
        }

        public bool Changed()
        {
            return changedValues.Any(group => group.Changed());
        }

        public void Add(ICollection<ChangedValue> changedValue)
        {
            changedValues.AddRange(changedValue);
        }
    }
}
