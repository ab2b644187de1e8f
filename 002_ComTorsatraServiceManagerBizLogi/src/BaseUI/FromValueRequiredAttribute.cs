using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// Marks a range filter property whose start must be set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FromValueRequiredAttribute : Attribute
    {
    }
}
