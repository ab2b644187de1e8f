using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// Marks a property whose value is checked against its edit mask while it is typed, not only
    /// when the filter is applied.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class InPlaceValidationAttribute : Attribute
    {
    }
}
