/*
 * XML root and element names for the server's update description. ClientUpdateInfo uses them in
 * its XmlRoot and XmlElement attributes, so changing a value changes the element name that server
 * data must carry.
 */
namespace Com.Torsatra.ServiceManager.AutoUpdater
{
    internal static class ClientUpdateConsts
    {
        /// <summary>
        /// Name of the root element that XmlSerializer requires in the server document.
        /// </summary>
        public const string SIRIUS_CONFIG = "SiriusConfig";
        public const string COMPONENTS_URL = "ComponentsUrl";
        public const string COMPONENTS_VERSION = "ComponentsVersion";
        public const string APPLICATION_URL = "ApplicationUrl";
        public const string APPLICATION_VERSION = "ApplicationVersion";
        public const string PASSWORD = "Password";
        public const string APPLICATION_BRANCH = "ApplicationBranch";
        public const string APPLICATION_LAUNCHER_URL = "ApplicationLauncherUrl";
        public const string APPLICATION_LAUNCHER_VERSION = "ApplicationLauncherVersion";
        public const string FRAMEWORK_RUNTIME = "FrameworkRuntime";
        public const string FRAMEWORK_VERSION = "FrameworkVersion";
    }
}
