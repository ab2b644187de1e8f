namespace Com.Torsatra.ServiceManager.Reports.Reports.Common
{
    /// <summary>
    /// A callback without arguments, such as an editor's save.
    /// </summary>
    public delegate void SimpleHandler();

    /// <summary>
    /// A callback told whether something succeeded, such as a load or a save.
    /// </summary>
    public delegate void BoolHandler(bool value);
}
