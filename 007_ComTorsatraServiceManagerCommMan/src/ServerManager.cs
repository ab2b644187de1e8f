using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.Config.Settings;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.CommManagers
{
    /// <summary>
    /// Knows the channel to each server URL, logs in to servers and keeps the servers logged in to.
    /// </summary>
    public class ServerManager
    {
        private readonly Dictionary<string, IServerChannel> channels = new Dictionary<string, IServerChannel>();

        private readonly List<ServerConnect> activeServers = new List<ServerConnect>();

        private ServerManager()
        {
        }

        public static ServerManager Instance { get; } = new ServerManager();

        /// <summary>
        /// Sends the calls to the server at url through channel. URLs that differ only in form
        /// (e.g. a trailing slash) name the same server.
        /// </summary>
        public void SetChannel(string url, IServerChannel channel)
        {
            lock (channels)
            {
                channels[Key(url)] = channel;
            }
        }

        /// <summary>
        /// Logs in to the server at url with the client's version (current_app_version of
        /// AutoUpdaterConfig). On success the server joins the active servers; a refused login throws
        /// LoginException with the server's logic errors.
        /// </summary>
        public async Task<ServerConnect> Login(string url, string login, string password)
        {
            IServerChannel channel;
            lock (channels)
            {
                if (!channels.TryGetValue(Key(url), out channel))
                {
                    throw new TorsatraException($"No channel leads to the server at {url}.");
                }
            }

            var server = new ServerConnect(url, channel);
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.LOGIN, server,
                new object[] { new TLoginArgs { login = login, password = password, clientVersion = AutoUpdaterConfig.Instance.CurrentAppVersion } });
            var loginResult = result.Objects.OfType<TLoginResult>().SingleOrDefault();
            if (!result.IsLoaded || loginResult == null)
            {
                throw new LoginException(server, result.LogicErrors);
            }

            server.SetLogin(loginResult);
            lock (activeServers)
            {
                activeServers.Add(server);
            }
            return server;
        }

        /// <summary>
        /// The servers logged in to, in the order of their logins.
        /// </summary>
        public IReadOnlyList<ServerConnect> GetAllActiveServers()
        {
            lock (activeServers)
            {
                return activeServers.ToList();
            }
        }

        private static string Key(string url) => Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri.AbsoluteUri : url;
    }
}
