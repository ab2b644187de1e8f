using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;
using Com.Torsatra.ServiceManager.Stubs.Server;

namespace Com.Torsatra.ServiceManager.Tests.Reports
{
    /// <summary>
    /// Logs in to a server stand-in the way the start does: the login, then the session data.
    /// Each login is a server of its own, so a test may give it features of its own.
    /// </summary>
    internal static class ReportsSession
    {
        public const string Url = "http://reports-common.test/";

        static ReportsSession()
        {
            ServerManager.Instance.SetChannel(Url, new GameServer());
        }

        public static async Task<ServerConnect> Login(string login = "admin")
        {
            var server = await ServerManager.Instance.Login(Url, login, login);
            await SessionDataCache.Instance.Load(server);
            return server;
        }

        /// <summary>
        /// A new filter for the server, made as a report node makes it.
        /// </summary>
        public static T CreateFilter<T>(IServer server)
        {
            return (T)(object)new BLReportNode("Filter", typeof(object), typeof(T)).CreateFilter(server);
        }

        public static BLBaseGUID Guid(string value) => new BLBaseGUID(value);
    }
}
