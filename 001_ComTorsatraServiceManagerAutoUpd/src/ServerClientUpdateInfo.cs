/*
 * Parsed update offer from one server, built by LoadingServer from ClientUpdateInfo and keeping
 * the server it came from. Application and components versions stay strings and are parsed only
 * when compared. Launcher and framework versions are already System.Version values, null when the
 * server left them blank. ToString produces the text used in trace logs.
 */
using Com.Torsatra.ServiceManager.CommManagers;

namespace Com.Torsatra.ServiceManager.AutoUpdater
{
    public class ServerClientUpdateInfo
    {
        /// <summary>
        /// The password is never printed; the format shows a fixed mask. Placeholders 0 to 10 must
        /// match the argument order in ToString.
        /// </summary>
        private const string FORMAT_STRING = "ApplicationVersion: {0}, ComponentsVersion: {1}, ApplicationBranch: {2}, " +
                                             "Description: {3}, Password: *****, UrlApplicationUpdateFile: {4}, " +
                                             "UrlComponentsUpdateFile: {5}, AppLauncherVersion: {6}, AppLauncherUrl: {7}, " +
                                             "FrameworkRuntime: {8}, FrameworkVersion: {9}, Server: {10}";

        // Connect to Server
        public ServerConnect Server { get; set; }

        // Client version
        public string ApplicationVersion { get; set; }

        public string ComponentsVersion { get; set; }

        // Branch for Client
        public string ApplicationBranch { get; set; }

        // Client desription
        public string Description { get; set; }

        // Url to client executable

        public string UrlApplicationUpdateFile { get; set; }

        public string UrlComponentsUpdateFile { get; set; }

        public string AppLauncherUrl { get; set; }

        /// <summary>
        /// Null when the server XML left this element blank or omitted it; the same holds for the
        /// two framework values.
        /// </summary>
        public System.Version AppLauncherVersion { get; set; }

        public System.Version FrameworkVersion { get; set; }

        public System.Version FrameworkRuntime { get; set; }

        public override string ToString()
        {
            return string.Format(FORMAT_STRING, ApplicationVersion, ComponentsVersion, ApplicationBranch, Description, UrlApplicationUpdateFile, UrlComponentsUpdateFile, AppLauncherVersion, AppLauncherUrl, FrameworkRuntime, FrameworkVersion, Server);
        }
    }
}
