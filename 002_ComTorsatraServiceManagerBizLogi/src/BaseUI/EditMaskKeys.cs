namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// The named edit masks a property can carry through EditMaskStringAttribute.
    /// </summary>
    public enum EditMaskKeys
    {
        /// <summary>
        /// A password: never shown in clear text.
        /// </summary>
        Password,

        /// <summary>
        /// A role id: reports show it masked.
        /// </summary>
        RoleGuid
    }
}
