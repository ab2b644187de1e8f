namespace Com.Torsatra.ServiceManager.BaseUI.Formatters
{
    /// <summary>
    /// Turns a property value into something to show (text, colour, icon, progress). The context is
    /// the object that holds the property.
    /// </summary>
    public interface IValuePropertyFormatter<out T>
    {
        T Format(object value, object context);

        /// <summary>
        /// What to show for a null value.
        /// </summary>
        T FormatNull(object context);
    }
}
