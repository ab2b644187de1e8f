/*
 * Coordinates update-info fetches from several servers, keeping one LoadingServer per server.
 * Callers register each server with SetServer and report results with SetData or ServerFailed.
 * They poll InProgress until no fetch is pending, then ask GetLastVersion for the best update
 * offered or GetUpdateInfo for one server's result. Clear removes a server's entry.
 */
using System;
using System.Collections.Generic;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Config.Settings;
using Com.Torsatra.ServiceManager.CommManagers;

namespace Com.Torsatra.ServiceManager.AutoUpdater
{
    public class LoadingServersManager
    {
        private readonly IDictionary<IServer, LoadingServer> loadingServers = new Dictionary<IServer, LoadingServer>();

        public void SetServer(ServerConnect server)
        {
            LoadingServer loadingServer = new LoadingServer(server);
            // The indexer replaces an existing entry, so registering a server again puts it back
            // in progress and discards earlier data.
            this.loadingServers[server] = loadingServer;
        }

        public void SetData(ServerConnect server, byte[] data)
        {
            // Throws KeyNotFoundException unless SetServer was called for this server first; the
            // same holds for ServerFailed.
            LoadingServer loadingServer = this.loadingServers[server];
            loadingServer.SetData(data);
        }

        public void ServerFailed(ServerConnect server)
        {
            LoadingServer loadingServer = this.loadingServers[server];
            loadingServer.SetFailed();
        }

        /// <summary>
        /// Returns false when no server is registered.
        /// </summary>
        public bool InProgress()
        {
            foreach (KeyValuePair<IServer, LoadingServer> pair in loadingServers)
            {
                if (pair.Value.InProgress)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only servers whose data parsed successfully are candidates. With none, the result is
        /// null without reading the current version.
        /// </summary>
        public ServerClientUpdateInfo GetLastVersion()
        {
            List<ServerClientUpdateInfo> loadingInfo = new List<ServerClientUpdateInfo>();
            foreach (KeyValuePair<IServer, LoadingServer> pair in loadingServers)
            {
                LoadingServer loadingServer = pair.Value;
                if (loadingServer.IsSucceed)
                {
                    loadingInfo.Add(loadingServer.VersionInfo);
                }
            }

            return loadingInfo.Count <= 0 ? null : this.CheckUpdateVersions(loadingInfo);
        }

        private ServerClientUpdateInfo CheckUpdateVersions(IEnumerable<ServerClientUpdateInfo> updates)
        {
            // A current version string that cannot be parsed throws out of this method, since it
            // sits outside the try block below.
            Version currentAppVersion = new Version(AutoUpdaterConfig.Instance.CurrentAppVersion);
            // When the installed version's major part is 255, no update is chosen.
            if (currentAppVersion.Major == 255) return null;

            ServerClientUpdateInfo lastUpdateInfo = null;
            // Starts at 0.0, so the first accepted candidate with any higher version takes the
            // lead.
            Version lastVersion = new Version();

            foreach (ServerClientUpdateInfo updateInfo in updates)
            {
                try
                {
                    Version newVersion = new Version(updateInfo.ApplicationVersion);
                    // A candidate on the current branch must be strictly newer than the installed
                    // version. A candidate on another branch is kept even when older or equal. For
                    // example, with 2.1 installed on branch A, 2.0 on branch B is kept but 2.0 on
                    // branch A is skipped.
                    if (updateInfo.ApplicationBranch == AutoUpdaterConfig.Instance.CurrentAppBranch &&
                        newVersion <= currentAppVersion)
                    {
                        continue;
                    }
                    // Among the remaining candidates the highest version wins, and on a tie the
                    // one enumerated first stays.
                    if (newVersion <= lastVersion) continue;
                    lastVersion = newVersion;
                    lastUpdateInfo = updateInfo;
                }
                catch (Exception ex)
                {
                    // One unparsable candidate version aborts the whole selection with null,
                    // rather than skipping just that server.
                    UpdateLogHelper.LogError("Unknown error", GetType(), ex, "CheckUpdateVersions");
                    return null;
                }
            }

            return lastUpdateInfo;
        }

        /// <summary>
        /// Returns null for an unregistered server or one whose fetch has not succeeded.
        /// </summary>
        public ServerClientUpdateInfo GetUpdateInfo(IServer server)
        {
            if (this.loadingServers.ContainsKey(server))
            {
                LoadingServer loadingServer = this.loadingServers[server];
                if (loadingServer.IsSucceed)
                {
                    return loadingServer.VersionInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// After Clear, SetData or ServerFailed for that server throws until SetServer registers it
        /// again.
        /// </summary>
        public void Clear(IServer server)
        {
            if (this.loadingServers.ContainsKey(server))
            {
                this.loadingServers.Remove(server);
            }
        }
    }
}
