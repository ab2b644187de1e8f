/*
 * Singleton that builds a type's full version string: a global part picked for BLBase or
 * BLBaseFilter types, then a dot, then the type's ClassVersion attribute value or a default.
 */
using System;
using System.Linq;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.General;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    public class VersionController
    {
        private VersionController()
        {
        }

        private string GetClassVersion(Type typeObj)
        {
            // Inherit is true, so an attribute on a base class also counts; when there are
            // several, the first one is used.
            var classVer = typeObj.GetCustomAttributes(typeof(ClassVersionAttribute), true);

            if (classVer.Length == 0)
            { 
                return DEFAULT_CLASS_VERSION;
            }

            return ((ClassVersionAttribute)(classVer.First())).Version;
        }

        public string GetClassVersionFull(Type typeObj)
        {
            string globalVersion;

            // BLBase is checked first, so a type matching both gets the report version; any other
            // type throws TorsatraException.
            if (typeof(BLBase).IsAssignableFrom(typeObj))
            {
                globalVersion = GLOBAL_REPORT_VERSION;
            }
            else if (typeof(BLBaseFilter).IsAssignableFrom(typeObj))
            {
                globalVersion = GLOBAL_FILTER_VERSION;
            }
            else
            {
                throw new TorsatraException("Unsupported type: " + typeObj);
            }

            return globalVersion + "." + GetClassVersion(typeObj);
        }

        private const string GLOBAL_REPORT_VERSION = "20.2";
        private const string GLOBAL_FILTER_VERSION = "20.2";
        private const string DEFAULT_CLASS_VERSION = "0.0";

        public static VersionController Instance { get; } = new VersionController();
    }
}
