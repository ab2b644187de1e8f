namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Text
{
    /// <summary>
    /// A filter value typed as one text, such as a login or a short ID.
    /// </summary>
    public interface ITextValue
    {
        /// <summary>
        /// The value as text; a blank text is no value, a text that is not a value of its kind throws.
        /// </summary>
        string Text { get; set; }
    }
}
