using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// Shows a yes/no property as a toggle switch rather than a check box.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ToggleSwitchAttribute : Attribute
    {
    }
}
