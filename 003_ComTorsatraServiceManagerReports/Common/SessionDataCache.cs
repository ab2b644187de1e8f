using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// The session data of each server logged in to, loaded once after its login.
    /// </summary>
    public class SessionDataCache
    {
        private readonly Dictionary<IServer, BLSessionData> sessionData = new Dictionary<IServer, BLSessionData>();

        private SessionDataCache()
        {
            // Reports and cards write a server's money by the wallets of its session data.
            SessionEnvironment.ServerFormatProviders = server =>
            {
                lock (sessionData)
                {
                    return server != null && sessionData.TryGetValue(server, out var data) ? data.ServerFormatProvider : null;
                }
            };
        }

        public static SessionDataCache Instance { get; } = new SessionDataCache();

        /// <summary>
        /// The session data of the server; a server whose data was not loaded throws.
        /// </summary>
        public BLSessionData this[IServer server]
        {
            get
            {
                lock (sessionData)
                {
                    if (server == null || !sessionData.TryGetValue(server, out var data))
                    {
                        throw new TorsatraException($"No session data was loaded for the server {server}.");
                    }

                    return data;
                }
            }
        }

        public ServerFormatProvider GetServerFormatProvider(IServer server)
        {
            return this[server].ServerFormatProvider;
        }

        /// <summary>
        /// Asks the server for its session data and keeps it; called once after the login. A call
        /// the server refuses throws with its reasons.
        /// </summary>
        public async Task<BLSessionData> Load(IServer server)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_SESSION_DATA, server, typeof(BLSessionData));
            var data = result.Objects.OfType<BLSessionData>().SingleOrDefault();
            if (!result.IsLoaded || data == null)
            {
                throw new TorsatraException($"The server {server} sent no session data: {string.Join(", ", result.LogicErrors.Select(error => error.Code))}.");
            }

            lock (sessionData)
            {
                sessionData[server] = data;
            }

            return data;
        }

        /// <summary>
        /// Forgets the session data of a server left.
        /// </summary>
        public void Remove(IServer server)
        {
            lock (sessionData)
            {
                sessionData.Remove(server);
            }
        }
    }
}
