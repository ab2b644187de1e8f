namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value
{
    /// <summary>
    /// Editor of a value that may be none, such as a number: an emptied box is none.
    /// </summary>
    public class NullableValueLayoutItemValueViewModel : SimpleValueLayoutItemValueViewModel<object>
    {
        public override object GetValue()
        {
            return Emptied(Value);
        }

        /// <summary>
        /// The value typed, or none for an emptied box (a blank text).
        /// </summary>
        internal static object Emptied(object value)
        {
            return value is string text && string.IsNullOrWhiteSpace(text) ? null : value;
        }
    }
}
