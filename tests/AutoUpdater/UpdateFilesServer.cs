/*
 * Test fixture that serves update files over HTTP for a whole test class. It finds stubs/Updates
 * by walking up from the test binaries, copies it to a fresh temporary folder and zips the app and
 * components folders into packages. It then starts python3's http.server on a free loopback port
 * and blocks until the server accepts connections. Tests obtain servers with Server, add files
 * with Publish and read Root and Url; Dispose kills the process and deletes the copy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using Com.Torsatra.ServiceManager.CommManagers;

namespace Com.Torsatra.ServiceManager.Tests.AutoUpdater
{
    /// <summary>
    /// Serves a temporary copy of stubs/Updates, with the packages zipped from its folders, by
    /// python3 -m http.server on 127.0.0.1 at a free port; stops the server and deletes the copy
    /// when disposed.
    /// </summary>
    public sealed class UpdateFilesServer : IDisposable
    {
        private readonly Process process;

        public UpdateFilesServer()
        {
            // The GUID in "N" format is 32 hex digits without hyphens, so each fixture gets its
            // own folder and never touches another run's files.
            Root = Path.Combine(Path.GetTempPath(), "sm-updates-" + Guid.NewGuid().ToString("N"));
            CopyFolder(Path.Combine(FindRepositoryRoot(), "stubs", "Updates"), Root);
            var sm = Path.Combine(Root, "game-clients", "sm");
            // Entries sit at the zip's root, without the app or components folder name. The zips
            // are written beside those folders, not inside them, so they cannot include
            // themselves.
            ZipFile.CreateFromDirectory(Path.Combine(sm, "app"), Path.Combine(sm, "app.zip"));
            ZipFile.CreateFromDirectory(Path.Combine(sm, "components"), Path.Combine(sm, "components.zip"));

            var port = FreePort();
            Url = $"http://127.0.0.1:{port}/";
            process = Process.Start(new ProcessStartInfo("python3", $"-m http.server --bind 127.0.0.1 {port} --directory \"{Root}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Both streams are redirected and drained with empty handlers, so the server's log
            // lines are read and discarded and its output pipes never fill.
            process.OutputDataReceived += (sender, e) => { };
            process.ErrorDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            WaitUntilListening(port);
        }

        public string Root { get; }

        public string Url { get; }

        /// <summary>
        /// A server whose URL is the served root, or a folder under it.
        /// </summary>
        public ServerConnect Server(string folder = null)
        {
            // The trailing slash makes relative paths such as game-clients/sm/… resolve inside the
            // folder rather than beside it; the second argument is null.
            return new ServerConnect(folder == null ? Url : Url + folder + "/", null);
        }

        /// <summary>
        /// Serves text as the update information of the server at folder.
        /// </summary>
        public void Publish(string folder, string text)
        {
            // Mirrors the root's layout under the folder, so Server(folder) finds autoupdate.xml
            // at the same relative path as the root does.
            var path = Path.Combine(Root, folder, "game-clients", "sm");
            Directory.CreateDirectory(path);
            File.WriteAllText(Path.Combine(path, "autoupdate.xml"), text);
        }

        public void Dispose()
        {
            // Killing a process that has already exited would throw. Waiting for it to exit before
            // deleting keeps the server from still using the folder.
            if (!process.HasExited)
            {
                process.Kill();
            }
            process.WaitForExit();
            Directory.Delete(Root, true);
        }

        private static string FindRepositoryRoot()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Climbs one parent at a time; at the filesystem root Parent is null, so the search
            // ends with an exception instead of looping forever.
            while (!Directory.Exists(Path.Combine(folder.FullName, "stubs", "Updates")))
            {
                folder = folder.Parent ?? throw new DirectoryNotFoundException("stubs/Updates not found above the tests.");
            }
            return folder.FullName;
        }

        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (var file in Directory.GetFiles(source))
            {
                // The target is a fresh folder, so File.Copy without overwrite never finds an
                // existing file.
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            }
            foreach (var folder in Directory.GetDirectories(source))
            {
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
            }
        }

        private static int FreePort()
        {
            // Port 0 makes the OS pick any free loopback port; it is read back and the listener
            // stopped so python3 can bind the port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private void WaitUntilListening(int port)
        {
            // Tries up to 100 connections 100 ms apart, about ten seconds. A successful connect
            // returns at once, and an exited process ends the wait early before the throw below.
            for (var attempt = 0; attempt < 100; attempt++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    if (process.HasExited)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("python3 -m http.server did not start.");
        }
    }
}
