namespace Com.Torsatra.ServiceManager.Helpers
{
    /// <summary>
    /// An object with a documentation page that explains it.
    /// </summary>
    public interface IContextHelp
    {
        WebDocPage WebDocPage { get; }
    }
}
