namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A value that links to another object, which navigation can open.
    /// </summary>
    public interface ILinkValue
    {
        /// <summary>
        /// Whether the value is shown as a link; a link without a target is shown as plain text.
        /// </summary>
        bool Showlink { get; }
    }
}
