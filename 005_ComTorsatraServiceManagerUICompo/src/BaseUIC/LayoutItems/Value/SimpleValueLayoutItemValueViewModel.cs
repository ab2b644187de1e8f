namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value
{
    /// <summary>
    /// Editor of a single value. SetValue loads a value and makes it the initial one; each edit of Value
    /// reports whether the value differs from it.
    /// </summary>
    public class SimpleValueLayoutItemValueViewModel<T> : LayoutItemValueViewModel<T>
    {
        private T value;
        private T initialValue;

        public T Value
        {
            get => value;
            set
            {
                if (SetPropertyValue(ref this.value, value))
                {
                    RaiseValueChangedEvent(this.value, initialValue);
                }
            }
        }

        public override T GetValue()
        {
            return Value;
        }

        public override void SetValue(T value)
        {
            initialValue = value;
            Value = value;
        }
    }
}
