namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// Whether an action is offered for the current selection.
    /// </summary>
    public enum ActionState
    {
        /// <summary>
        /// Offered and enabled, when the administrator has its permission.
        /// </summary>
        Normal,

        /// <summary>
        /// The same value as Normal: the reports use both names for an enabled action.
        /// </summary>
        Enabled = Normal,

        /// <summary>
        /// Shown greyed out.
        /// </summary>
        Disabled,

        /// <summary>
        /// Not shown at all.
        /// </summary>
        Hidden,

        /// <summary>
        /// Enabled without looking at the administrator's permissions.
        /// </summary>
        ENABLE_WITHOUT_PERMISSION_CHECK
    }
}
