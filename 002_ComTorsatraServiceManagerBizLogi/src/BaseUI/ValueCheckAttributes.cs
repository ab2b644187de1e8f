using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A property of a card that must have a value (a text that is not blank) to be saved.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RequiredAttribute : Attribute
    {
    }

    /// <summary>
    /// A text property of a card that may hold only ASCII characters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ASCIIAttribute : Attribute
    {
    }
}
