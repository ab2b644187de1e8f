namespace Com.Torsatra.ServiceManager.Reports.Common.GUI
{
    /// <summary>
    /// What an editor is opened for: a new object, a copy, a change or a read-only look.
    /// </summary>
    public enum OperationType
    {
        Add,

        Clone,

        Create,

        Edit,

        New,

        Setup,

        View
    }
}
