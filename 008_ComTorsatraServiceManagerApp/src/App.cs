using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Com.Torsatra.ServiceManager.AutoUpdater;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Config.Settings;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager
{
    /// <summary>
    /// The program: reads the settings, registers the explorers and reports, logs in to the
    /// configured server (its licensed features go to FeatureManager, its session data to
    /// SessionDataCache) and shows the main window with the default explorer. The server stand-in
    /// answers for the configured URL. After the login the update checks start; a login refused for
    /// the client's version looks for a compatible version on that server.
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }

        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The WinForms forms the reports open without an owner take their keys (Escape, Tab)
            // from this WPF message loop.
            System.Windows.Forms.Integration.WindowsFormsHost.EnableWindowsFormsInterop();
            AutoUpdateManager.Instance.NeedRestart += OnNeedRestart;

            var settings = ClientSettingsConfig.Instance;
            var url = settings.ServerUrl ?? string.Empty;
            if (!new UrlValidator().Validate(url))
            {
                Stop($"The server URL '{url}' in the settings is not valid.");
                return;
            }

            Registration.RegisterAll();
            var filesFolder = ConfigurationManager.AppSettings["FilesFolder"];
            ServerManager.Instance.SetChannel(url, new GameServer { FilesFolder = filesFolder == null ? null : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filesFolder) });
            // The wait window stays until the next window is shown, so that the program does not
            // end with its last window.
            var waitWindow = new WaitWindow();
            try
            {
                waitWindow.Show();
                var server = await ServerManager.Instance.Login(url, settings.Login, settings.Password);
                ServerFeatures.Add(server);
                await SessionDataCache.Instance.Load(server);
                MainWindow = new MainWindow(server);
                MainWindow.Show();
                waitWindow.Close();
                ControllersManager.Instance.NewDefaultController();

                await AutoUpdateManager.Instance.Check(server);
                AutoUpdateManager.Instance.CheckStatus();
            }
            catch (LoginException exception) when (exception.LogicErrors.Any(error => error.Code == LoginException.INCOMPATIBLE_VERSION))
            {
                // The update dialog needs a shown main window as its owner; this one tells why the
                // login failed while the dialog offers a compatible version.
                MainWindow = new Window { Title = "ServiceManager", Width = 640, Height = 400, Content = new TextBlock { Text = exception.Message, Margin = new Thickness(12) } };
                MainWindow.Show();
                waitWindow.Close();
                await AutoUpdateManager.Instance.CheckOnLoginError(exception.Server);
            }
            catch (TorsatraException exception)
            {
                Stop(exception.Message);
            }
        }

        /// <summary>
        /// Leaving the servers drops what their update checks found.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            foreach (var server in ServerManager.Instance.GetAllActiveServers())
            {
                AutoUpdateManager.Instance.ClearServerUpdateInfo(server);
            }
            base.OnExit(e);
        }

        /// <summary>
        /// An installed update takes effect in a new process: the launcher starts again with the
        /// probing path that the update set.
        /// </summary>
        private void OnNeedRestart(object sender, EventArgs e)
        {
            Process.Start(Process.GetCurrentProcess().MainModule.FileName);
            Shutdown();
        }

        private void Stop(string message)
        {
            MessageBox.Show(message, "ServiceManager", MessageBoxButton.OK, MessageBoxImage.Error);
            Shutdown(1);
        }
    }
}
