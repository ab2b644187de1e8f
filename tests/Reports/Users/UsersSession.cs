using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Users
{
    /// <summary>
    /// The Users area's registration, done once, and a login (as the users admin) to a server
    /// stand-in of its own for each test, so that what one test saves another does not see.
    /// </summary>
    internal static class UsersSession
    {
        static UsersSession()
        {
            UsersRegistrator.Register();
        }

        public static Task<ServerConnect> Login() => ReportsSession.LoginToOwnServer("usersadmin");

        public static BLReportNode Node(string explorer, params string[] path) => ReportsSession.Node(explorer, path);

        public static Task<BLControllerBase> Open(IServer server, BLReportNode node, BLControllerBase explorer = null) => ReportsSession.Open(server, node, explorer);

        /// <summary>
        /// An explorer opened for the objects, as a link opens it.
        /// </summary>
        public static T Explorer<T>(params string[] ids) where T : BLControllerBase, new()
        {
            var explorer = new T();
            explorer.Load(new BLGUIDList(ids.Select(id => new BLBaseGUID(id))));
            return explorer;
        }

        public static BLBaseGUID Id(string value) => new BLBaseGUID(value);

        /// <summary>
        /// Waits until the condition holds, as a window waits for its view model's changes.
        /// </summary>
        public static async Task Until(INotifyPropertyChanged viewModel, Func<bool> condition)
        {
            for (var i = 0; i < 3000 && !condition(); i++)
            {
                await Task.Delay(10);
            }
        }

        /// <summary>
        /// The open form of the type, once it opens.
        /// </summary>
        public static async Task<T> Opened<T>() where T : Form
        {
            await Until(null, () => Application.OpenForms.OfType<T>().Any());
            return Application.OpenForms.OfType<T>().Single();
        }

        /// <summary>
        /// A square image file of the size in a new folder.
        /// </summary>
        public static string Image(string folder, string name, int size, ImageFormat format)
        {
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            using (var bitmap = new Bitmap(size, size))
            {
                bitmap.Save(path, format);
            }

            return path;
        }
    }
}
