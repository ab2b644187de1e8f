using System;

namespace Com.Torsatra.ServiceManager.General
{
    /// <summary>
    /// The version of a persisted class, as "major.minor"; VersionController appends it to the global version.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class ClassVersionAttribute : Attribute
    {
        public ClassVersionAttribute(string version)
        {
            Version = version;
        }

        public string Version { get; }
    }
}
