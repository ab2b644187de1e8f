// Stand-in for DevExpress utility enums (DevExpress.Utils): only the members this program calls.
namespace DevExpress.Utils
{
    /// <summary>
    /// A three-state flag: true, false or the control's default.
    /// </summary>
    public enum DefaultBoolean
    {
        /// <summary>Yes.</summary>
        True,
        /// <summary>No.</summary>
        False,
        /// <summary>The control's default.</summary>
        Default
    }

    /// <summary>
    /// Horizontal text alignment.
    /// </summary>
    public enum HorzAlignment
    {
        /// <summary>The control's default.</summary>
        Default,
        /// <summary>Left.</summary>
        Near,
        /// <summary>Centre.</summary>
        Center,
        /// <summary>Right.</summary>
        Far
    }
}
