/*
 * XML shape of the update description a server returns. XmlSerializer reads the root element and
 * its child elements into these string properties, and LoadingServer then converts the result into
 * a ServerClientUpdateInfo. Every value stays a string here, and version parsing happens during
 * that conversion.
 */
using System.Xml.Serialization;

namespace Com.Torsatra.ServiceManager.AutoUpdater
{
    /// <summary>
    /// A document whose root element has a different name fails to deserialize, and LoadingServer
    /// then treats that server as failed.
    /// </summary>
    [XmlRoot(ClientUpdateConsts.SIRIUS_CONFIG)]
    public class ClientUpdateInfo
    {
        [XmlElement(ClientUpdateConsts.COMPONENTS_URL)]
        public string ComponentsUrl
        {
            get { return this.componentsUrl; }
            set { this.componentsUrl = value; }
        }

        [XmlElement(ClientUpdateConsts.COMPONENTS_VERSION)]
        public string ComponentsVersion
        {
            get { return this.componentsVersion; }
            set { this.componentsVersion = value; }
        }

        [XmlElement(ClientUpdateConsts.APPLICATION_URL)]
        public string ApplicationUrl
        {
            get { return this.applicationUrl; }
            set { this.applicationUrl = value; }
        }

        [XmlElement(ClientUpdateConsts.APPLICATION_VERSION)]
        public string ApplicationVersion
        {
            get { return this.applicationVersion; }
            set { this.applicationVersion = value; }
        }

        [XmlElement(ClientUpdateConsts.APPLICATION_BRANCH)]
        public string ApplicationBranch
        {
            get { return this.applicationBranch; }
            set { this.applicationBranch = value; }
        }

        /// <summary>
        /// Elements missing from the XML leave the matching property null.
        /// </summary>
        [XmlElement(ClientUpdateConsts.APPLICATION_LAUNCHER_URL)]
        public string AppLauncherUrl { get; set; }

        [XmlElement(ClientUpdateConsts.APPLICATION_LAUNCHER_VERSION)]
        public string AppLauncherVersion { get; set; }

        /// <summary>
        /// FrameworkRuntime, FrameworkVersion and AppLauncherVersion are later passed to
        /// System.Version. Blank text becomes null, but anything else must be two to four dotted
        /// numbers, such as "4.7.2", or the server counts as failed.
        /// </summary>
        [XmlElement(ClientUpdateConsts.FRAMEWORK_RUNTIME)]
        public string FrameworkRuntime { get; set; }

        [XmlElement(ClientUpdateConsts.FRAMEWORK_VERSION)]
        public string FrameworkVersion { get; set; }

        #region members

        /// <summary>
        /// Backing fields for the first five properties.
        /// </summary>
        private string componentsUrl;
        private string componentsVersion;
        private string applicationUrl;
        private string applicationVersion;
        private string applicationBranch;
        public string frameworkVersion;
        #endregion
    }
}
