/*
 * Typed base for the view model holding one property value. It implements the untyped
 * ILayoutItemValueViewModel interface by casting to and from T. Subclasses raise ValueChanged with
 * true when the value differs from its initial value, comparing single values with Equals and
 * collections with CollectionUtils.AreIdentical.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value
{
    public abstract class LayoutItemValueViewModel<T> : BaseValidateViewModel, ILayoutItemValueViewModel
    {
        protected LayoutItemValueViewModel()
        {
        }

        public abstract T GetValue();

        public abstract void SetValue(T value);

        object ILayoutItemValueViewModel.GetValue()
        {
            return GetValue();
        }

        void ILayoutItemValueViewModel.SetValue(object value)
        {
            // The cast throws if the object is not a T, and a null throws when T is a non-nullable
            // value type.
            SetValue((T) value);
        }

        /// <summary>
        /// Reads the current value and sets it again, so subclass logic in SetValue runs without a
        /// new value.
        /// </summary>
        void ILayoutItemValueViewModel.RefreshValue()
        {
            SetValue(GetValue());
        }

        public event Action<ILayoutItemValueViewModel, bool> ValueChanged;

        /// <summary>
        /// The flag is inverted: the event argument is true when the value is not the initial one.
        /// </summary>
        protected void RaiseValueChangedEvent(bool isValueInitial)
        {
            ValueChanged?.Invoke(this, !isValueInitial);
        }

        protected void RaiseValueChangedEvent(object value, object initialValue)
        {
            // The static object.Equals handles nulls, so null against null counts as the initial
            // value.
            RaiseValueChangedEvent(Equals(value, initialValue));
        }

        protected void RaiseValueChangedEvent<TV>(IReadOnlyCollection<TV> value, IReadOnlyCollection<TV> initialValue)
        {
            RaiseValueChangedEvent(CollectionUtils.AreIdentical(value, initialValue));
        }
    }
}
