using System;

namespace Com.Torsatra.ServiceManager.Reports.Common.UploadFilter
{
    /// <summary>
    /// Names what an upload filter field's list holds ("logins", "short IDs") in its editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UploadFilterDataTextAttribute : Attribute
    {
        public UploadFilterDataTextAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
