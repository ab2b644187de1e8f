using System;
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.CommManagers
{
    /// <summary>
    /// A connection to one server: its address, the channel calls go through, and once logged in
    /// the server's name and the administrator. Every IServer of a running program is one of these.
    /// </summary>
    public class ServerConnect : IServer
    {
        internal ServerConnect(string url, IServerChannel channel)
        {
            Url = url;
            Channel = channel;
        }

        /// <summary>
        /// The server's own name, known after the login.
        /// </summary>
        public string ServerName { get; private set; }

        public string Url { get; }

        /// <summary>
        /// The administrator logged in to this server.
        /// </summary>
        public BLAdminLogin Admin { get; private set; }

        /// <summary>
        /// The licensed features the server reported at the login.
        /// </summary>
        public IReadOnlyList<BLFeatureConfigItem> Features { get; private set; } = new BLFeatureConfigItem[0];

        internal IServerChannel Channel { get; }

        /// <summary>
        /// The connection behind a server the callers pass; any other IServer cannot be called.
        /// </summary>
        internal static ServerConnect From(IServer server)
        {
            if (server == null)
            {
                throw new ArgumentNullException(nameof(server));
            }

            return server as ServerConnect
                   ?? throw new ArgumentException($"{server.GetType().Name} is not a server connection.", nameof(server));
        }

        internal void SetLogin(TLoginResult login)
        {
            ServerName = login.serverName;
            Admin = (BLAdminLogin)ResultFactory.Build(login.admin, new[] { typeof(BLAdminLogin) }, this);
            Features = (login.features ?? new TFeatureConfigItem[0])
                .Select(feature => (BLFeatureConfigItem)ResultFactory.Build(feature, new[] { typeof(BLFeatureConfigItem) }, this))
                .ToList();
        }

        public override string ToString() => ServerName ?? Url;
    }
}
