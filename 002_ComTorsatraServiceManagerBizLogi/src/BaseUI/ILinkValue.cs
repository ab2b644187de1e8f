namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A value that links to another object, which navigation can open.
    /// </summary>
    public interface ILinkValue
    {
    }
}
