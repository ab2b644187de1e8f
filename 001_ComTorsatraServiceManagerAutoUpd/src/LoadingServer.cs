/*
 * Tracks one server's update-info download. Status starts as progress and moves to success or
 * failed through SetData or SetFailed. SetData parses the raw bytes as ClientUpdateInfo XML and
 * converts them into a ServerClientUpdateInfo tied to this server. Any parse error or null result
 * leaves the status failed and the error logged. VersionInfo is meaningful only while IsSucceed is
 * true.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using Com.Torsatra.ServiceManager.CommManagers;

namespace Com.Torsatra.ServiceManager.AutoUpdater
{
    internal class LoadingServer
    {
        private readonly ServerConnect server;
        private LoadingServerStatus status;
        private ServerClientUpdateInfo versionInfo;

        public LoadingServer(ServerConnect pServer)
        {
            this.server = pServer;
            // A new instance counts as in progress, which keeps LoadingServersManager.InProgress
            // true until data or a failure is reported.
            this.status = LoadingServerStatus.progress;
        }

        public ServerConnect Server
        {
            get { return this.server; }
        }

        public bool InProgress
        {
            get { return this.status == LoadingServerStatus.progress; }
        }

        public bool IsSucceed
        {
            get { return this.status == LoadingServerStatus.success; }
        }

        public ServerClientUpdateInfo VersionInfo
        {
            get { return this.versionInfo; }
        }

        public void SetData(byte[] data)
        {
            // ParseUpdateInfo returns null on bad XML and throws on bad version text; both paths
            // end in the failed status below.
            try
            {
                this.versionInfo = this.ParseUpdateInfo(data);
            }
            catch (Exception e)
            {
                UpdateLogHelper.LogError(
                    "Unable to read versions from server '" + this.server.Url + "'", this.GetType(), e, "SetData");
                this.versionInfo = null;
            }

            // This check catches ParseUpdateInfo's own null return as well as the null set in the
            // catch block.
            if (this.versionInfo == null)
            {
                this.status = LoadingServerStatus.failed;
                return;
            }

            this.status = LoadingServerStatus.success;
        }

        /// <summary>
        /// Leaves any previously parsed versionInfo in place, but IsSucceed becomes false, so
        /// callers that check it ignore that data.
        /// </summary>
        public void SetFailed()
        {
            this.status = LoadingServerStatus.failed;
        }

        private ServerClientUpdateInfo ParseUpdateInfo(byte[] data)
        {
            UpdateLogHelper.LogTrace("Ready to parse data from server : '" + this.server.Url + "'", this.GetType(), "ParseUpdateInfo");

            ClientUpdateInfo updateConfig;
            try
            {
                // XmlSerializer wraps malformed XML or a wrong root element in an
                // InvalidOperationException, which the catch below turns into a logged null
                // result.
                Stream sr = new MemoryStream(data);
                var ser = new XmlSerializer(typeof(ClientUpdateInfo));
                updateConfig = (ClientUpdateInfo)ser.Deserialize(sr);
            }
            catch (Exception e)
            {
                UpdateLogHelper.LogError(
                    "Unable to deserialise update info from server '" + this.server.Url + "'", this.GetType(), e, "ParseUpdateInfo");
                return null;
            }

            // Launcher and framework versions become System.Version here, outside the try above,
            // so a malformed one throws out of this method and SetData marks the server failed.
            // Application and components versions stay strings.
            ServerClientUpdateInfo info = new ServerClientUpdateInfo
            {
                Server = server,
                UrlComponentsUpdateFile = updateConfig.ComponentsUrl,
                ComponentsVersion = updateConfig.ComponentsVersion,
                UrlApplicationUpdateFile = updateConfig.ApplicationUrl,
                ApplicationVersion = updateConfig.ApplicationVersion,
                ApplicationBranch = updateConfig.ApplicationBranch,
                AppLauncherVersion = GetVersion(updateConfig.AppLauncherVersion),
                AppLauncherUrl = updateConfig.AppLauncherUrl,
                FrameworkRuntime = GetVersion(updateConfig.FrameworkRuntime),
                FrameworkVersion = GetVersion(updateConfig.FrameworkVersion)
            };

            // Description and Password are never set from the server data, so Description prints
            // as empty in this trace.
            UpdateLogHelper.LogTrace(string.Format("Parsed data for server : '{0}'; serverInfo : {1}", this.server.Url, info), GetType(), "ParseUpdateInfo");
            return info;
        }

        /// <summary>
        /// Blank or null text gives null. Otherwise the System.Version constructor needs two to
        /// four numeric parts: "4.7.2" gives 4.7.2, while "4" or "abc" throws.
        /// </summary>
        private static System.Version GetVersion(string version)
        {
            if (string.IsNullOrWhiteSpace(version)) return null;
            return new System.Version(version);
        }
    }
}
