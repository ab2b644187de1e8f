using System;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

using Xunit;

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

        public static Task<ServerConnect> Login(string login = "admin") => LoginAt(Url, login);

        /// <summary>
        /// As Login, to the server stand-in whose channel is set at the URL.
        /// </summary>
        public static async Task<ServerConnect> LoginAt(string url, string login = "admin")
        {
            var server = await ServerManager.Instance.Login(url, login, login);
            await SessionDataCache.Instance.Load(server);
            return server;
        }

        /// <summary>
        /// As Login, to a server stand-in of its own, so what a test saves stays in the test.
        /// </summary>
        public static Task<ServerConnect> LoginToOwnServer(string login = "admin")
        {
            var url = "http://reports-" + System.Guid.NewGuid().ToString("N") + ".test/";
            ServerManager.Instance.SetChannel(url, new GameServer());
            return LoginAt(url, login);
        }

        /// <summary>
        /// A new filter for the server, made as a report node makes it.
        /// </summary>
        public static T CreateFilter<T>(IServer server)
        {
            return (T)(object)new BLReportNode("Filter", typeof(object), typeof(T)).CreateFilter(server);
        }

        /// <summary>
        /// The registered report node of the explorer at the path of captions.
        /// </summary>
        public static BLReportNode Node(string explorer, params string[] path)
        {
            var node = ReportNodesManager.Instance.GetNodes(explorer).Single(n => n.Caption == path[0]);
            foreach (var caption in path.Skip(1))
            {
                node = node.Children.Single(n => n.Caption == caption);
            }

            return node;
        }

        /// <summary>
        /// Opens the node in the explorer (a new Server Explorer by default), as a click in the tree does.
        /// </summary>
        public static async Task<BLControllerBase> Open(IServer server, BLReportNode node, BLControllerBase explorer = null)
        {
            explorer = explorer ?? new ServerExplorer();
            await explorer.OpenNode(server, node);
            return explorer;
        }

        /// <summary>
        /// Loads the explorer's report again until the condition holds, for an action that does not
        /// wait for the server.
        /// </summary>
        public static async Task ReloadUntil(BLControllerBase explorer, Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
            {
                await Task.Delay(50);
                await explorer.LoadReport();
            }

            Assert.True(condition());
        }

        public static BLBaseGUID Guid(string value) => new BLBaseGUID(value);

        /// <summary>
        /// Saves as the window's Save button does and waits for the outcome.
        /// </summary>
        public static Task<bool> Save(AsyncSaveViewModel viewModel)
        {
            var saved = new TaskCompletionSource<bool>();
            viewModel.Saved += ok => saved.TrySetResult(ok);
            viewModel.SaveCommand.Execute(null);
            return saved.Task;
        }

        /// <summary>
        /// As Save; false when no outcome came within the time.
        /// </summary>
        public static async Task<bool> Save(AsyncSaveViewModel viewModel, System.TimeSpan within)
        {
            var saved = Save(viewModel);
            return await Task.WhenAny(saved, Task.Delay(within)) == saved && saved.Result;
        }
    }
}
