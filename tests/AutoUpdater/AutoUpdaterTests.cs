/*
 * Tests the auto-update manager against update files served over HTTP on loopback. They cover
 * logging in to servers at URLs under the served root, checking and choosing served update
 * information, the check timer, the fallback after a refused login, downgrades, the restart
 * dialog, and download and install. The config and manager are process-wide singletons, so one
 * test's state would reach the next. The constructor therefore resets the current versions and the
 * confirmation setting. Dispose clears each logged-in server's update info, puts the config file
 * back and deletes the version folders that installs create.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Xml.Linq;

using Com.Torsatra.ServiceManager.AutoUpdater;
using Com.Torsatra.ServiceManager.AutoUpdater.AutoUpdate.View;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Config.Settings;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.AutoUpdater
{
    /// <summary>
    /// The update checks of servers logged in to as the start does (the server stand-in at the URL
    /// of the served update files). The settings are the test domain's configuration file, restored
    /// after each test; update folders land beside the tests and are deleted after each test.
    /// </summary>
    public class AutoUpdaterTests : IClassFixture<UpdateFilesServer>, IDisposable
    {
        private readonly UpdateFilesServer files;
        /// <summary>
        /// The test domain's own config file: SetSetting writes into it and an install rewrites its
        /// probing paths, so its text is saved and restored around every test.
        /// </summary>
        private readonly string configPath = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        /// <summary>
        /// Installs unpack into versioned folders directly under this base, which is where the
        /// asserts and Dispose look for them.
        /// </summary>
        private readonly string baseFolder = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
        /// <summary>
        /// Null means no config file existed before the test, which Dispose takes as a sign to
        /// delete the file rather than rewrite it.
        /// </summary>
        private readonly string savedConfig;
        /// <summary>
        /// Every server logged in during the test, so Dispose can clear its update info from the
        /// shared manager; a login that throws adds nothing, so such a test adds the server itself.
        /// </summary>
        private readonly List<ServerConnect> servers = new List<ServerConnect>();
        private readonly AutoUpdaterConfig config = AutoUpdaterConfig.Instance;
        private readonly AutoUpdateManager manager = AutoUpdateManager.Instance;

        public AutoUpdaterTests(UpdateFilesServer files)
        {
            this.files = files;
            // Read before any SetSetting below, so the restored text is the pre-test file and not
            // one already changed by the constructor.
            savedConfig = File.Exists(configPath) ? File.ReadAllText(configPath) : null;
            config.CurrentAppVersion = "1.0.0.0";
            config.CurrentAppBranch = "main";
            config.CurrentComVersion = "1.0.0.0";
            // Downloads start without asking by default; tests about confirmation turn this on
            // themselves.
            SetSetting("au_confirm_load", false);
        }

        public void Dispose()
        {
            foreach (var server in servers)
            {
                // Without this, update info stored by one test would still be returned by the
                // singleton manager in the next.
                manager.ClearServerUpdateInfo(server);
            }
            if (savedConfig == null)
            {
                File.Delete(configPath);
            }
            else
            {
                File.WriteAllText(configPath, savedConfig);
            }
            foreach (var folder in new[] { "app_1.1.0.0", "components_1.1.0.0", "app_0.9.0.0" }.Select(Folder).Where(Directory.Exists))
            {
                Directory.Delete(folder, true);
            }
        }

        private string Folder(string name) => Path.Combine(baseFolder, name);

        /// <summary>
        /// Logs in to the server stand-in at the served root, or a folder under it.
        /// </summary>
        private async Task<ServerConnect> Login(string folder = null)
        {
            // With no folder this is the served root; otherwise it is root + folder + "/", whose
            // update file Publish places.
            var url = files.Server(folder).Url;
            // Each URL gets a fresh GameServer channel before the login, so the login runs against
            // it.
            ServerManager.Instance.SetChannel(url, new GameServer());
            var server = await ServerManager.Instance.Login(url, "admin", "admin");
            servers.Add(server);
            return server;
        }

        private void SetSetting(string key, object value)
        {
            // Opens the mapped file itself so the change is saved to disk for the code under test
            // to reread. Removing first leaves the key with only the new value; value.ToString()
            // turns false into "False" and 5 into "5".
            var configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configPath }, ConfigurationUserLevel.None);
            configuration.AppSettings.Settings.Remove(key);
            configuration.AppSettings.Settings.Add(key, value.ToString());
            configuration.Save();
        }

        /// <summary>
        /// Builds minimal update information with only a version, a branch and the application
        /// package URL, and no components or framework entry.
        /// </summary>
        private static string Info(string version, string branch)
        {
            return $"<SiriusConfig><ApplicationVersion>{version}</ApplicationVersion><ApplicationBranch>{branch}</ApplicationBranch>"
                   + "<ApplicationUrl>game-clients/sm/app.zip</ApplicationUrl></SiriusConfig>";
        }

        private ServerClientUpdateInfo Update(string applicationUrl)
        {
            return new ServerClientUpdateInfo
            {
                Server = files.Server(),
                ApplicationVersion = "1.1.0.0",
                ApplicationBranch = "main",
                ComponentsVersion = "1.1.0.0",
                UrlApplicationUpdateFile = applicationUrl,
                UrlComponentsUpdateFile = "game-clients/sm/components.zip"
            };
        }

        [Fact]
        public async Task CheckParsesTheServedUpdateInfoAndFailsAnUnparsableOrMissingOne()
        {
            // The served version is the current one, so the check offers nothing.
            config.CurrentAppVersion = "1.1.0.0";
            // Truncated XML that cannot be parsed; "missing" is never published, so its request
            // finds no file at all.
            files.Publish("bad", "<SiriusConfig><ApplicationVersion>");
            var good = await Login();
            var bad = await Login("bad");
            var missing = await Login("missing");

            await manager.Check(good);
            await manager.Check(bad);
            await manager.Check(missing);

            // Only the parsable file is stored, with its server and the package URLs as served.
            // The launcher version stays null because the root's file supplies none.
            var info = manager.GetServerUpdateInfo(good);
            Assert.Same(good, info.Server);
            Assert.Equal("1.1.0.0", info.ApplicationVersion);
            Assert.Equal("main", info.ApplicationBranch);
            Assert.Equal("game-clients/sm/app.zip", info.UrlApplicationUpdateFile);
            Assert.Equal("game-clients/sm/components.zip", info.UrlComponentsUpdateFile);
            Assert.Null(info.AppLauncherVersion);
            Assert.Null(manager.GetServerUpdateInfo(bad));
            Assert.Null(manager.GetServerUpdateInfo(missing));
        }

        [Fact]
        public void NewestVersionIsChosenAcrossServersSkippingOlderOnesOfTheCurrentBranch()
        {
            // Registers one root server per entry: null marks that server failed, anything else is
            // passed as UTF-8 bytes. Once every server has answered, loading is over and the
            // newest qualifying version is returned, or null.
            ServerClientUpdateInfo Choose(params string[] infos)
            {
                var loading = new LoadingServersManager();
                foreach (var info in infos)
                {
                    var server = files.Server();
                    loading.SetServer(server);
                    if (info == null)
                    {
                        loading.ServerFailed(server);
                    }
                    else
                    {
                        loading.SetData(server, Encoding.UTF8.GetBytes(info));
                    }
                }
                Assert.False(loading.InProgress());
                return loading.GetLastVersion();
            }

            Assert.Equal("1.2.0.0", Choose(Info("1.1.0.0", "main"), Info("1.2.0.0", "main"), Info("1.1.5.0", "stable"), null, "not xml").ApplicationVersion);
            // An older version qualifies from another branch only.
            Assert.Null(Choose(Info("0.9.0.0", "main"), Info("1.0.0.0", "main")));
            Assert.Equal("0.8.0.0", Choose(Info("0.9.0.0", "main"), Info("0.8.0.0", "stable")).ApplicationVersion);
            // One unparsable version spoils the whole choice.
            Assert.Null(Choose(Info("1.2.0.0", "main"), Info("1.x", "stable")));
            // A file saved as UTF-8 with a byte order mark is read; a non-numeric framework version fails only its server.
            Assert.Equal("1.2.0.0", Choose("\uFEFF" + Info("1.2.0.0", "main")).ApplicationVersion);
            Assert.Equal("1.1.0.0", Choose(Info("1.1.0.0", "main"), Info("1.2.0.0", "main").Replace("</SiriusConfig>", "<FrameworkVersion>4.x</FrameworkVersion></SiriusConfig>")).ApplicationVersion);
        }

        [Fact]
        public async Task UnconfirmedDowngradeIsSkippedAndCountsAsTheUsersNo()
        {
            files.Publish("older", Info("0.9.0.0", "stable"));

            await manager.Check(await Login("older"));

            Assert.Equal("0.9.0.0", manager.GetServerUpdateInfo(servers[0]).ApplicationVersion);
            Assert.Equal("1.0.0.0", config.CurrentAppVersion);
            Assert.False(Directory.Exists(Folder("app_0.9.0.0")));
            // Confirmation is turned on only now, so StartUpdate would show the pending downgrade
            // if the skip had not already counted as a refusal.
            SetSetting("au_confirm_load", true);
            var dialog = new AutoUpdateViewModel();
            manager.StartUpdate(dialog);
            Assert.Null(dialog.State);
        }

        [Fact]
        public void TimerRunsEveryPeriodOnlyWhileEnabled()
        {
            // The timer is not left to tick: its check of every server logged in to in the test run
            // would outlast the test.
            DispatcherTimer Timer()
            {
                // Reads the private searchProcess and timer fields by name, so renaming either
                // field breaks this test rather than the product.
                var process = typeof(AutoUpdateManager).GetField("searchProcess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
                return (DispatcherTimer)typeof(HttpSearchUpdateProcess).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(process);
            }

            // The period is in minutes: 5 becomes an interval of TimeSpan.FromMinutes(5) once
            // checking is enabled.
            SetSetting("au_period", 5);
            SetSetting("au_enable", false);
            // CheckStatus rereads the settings; while checking is disabled, no timer object exists
            // at all.
            manager.CheckStatus();
            Assert.Null(Timer());

            SetSetting("au_enable", true);
            manager.CheckStatus();
            Assert.True(Timer().IsEnabled);
            Assert.Equal(TimeSpan.FromMinutes(5), Timer().Interval);

            SetSetting("au_enable", false);
            manager.CheckStatus();
            // Disabling again drops the timer entirely instead of only stopping it.
            Assert.Null(Timer());
        }

        [Fact]
        public async Task LoginRefusedForTheClientsVersionLooksForACompatibleOneOnThatServer()
        {
            SetSetting("au_confirm_load", true);
            // Below what the server accepts, so both logins are refused whether or not update
            // files are served.
            config.CurrentAppVersion = "0.9.0.0";

            var unserved = await Assert.ThrowsAsync<LoginException>(() => Login("missing"));
            var served = await Assert.ThrowsAsync<LoginException>(() => Login());
            // The refused login never reached the servers list, so the server is added here for
            // Dispose to clear.
            servers.Add(served.Server);

            Assert.Equal(LoginException.INCOMPATIBLE_VERSION, served.LogicErrors.Single().Code);
            Assert.DoesNotContain(served.Server, ServerManager.Instance.GetAllActiveServers());
            var notFound = new AutoUpdateViewModel();
            // No update file exists under "missing", so the dialog reports that nothing was found.
            await manager.CheckOnLoginError(unserved.Server, notFound);
            Assert.Equal(AutoUpdateState.UpdateNotFound, notFound.State);
            var dialog = new AutoUpdateViewModel();
            await manager.CheckOnLoginError(served.Server, dialog);
            Assert.Equal(AutoUpdateState.Update, dialog.State);
            Assert.Equal("1.1.0.0", dialog.ApplicationVersion);
            Assert.Equal("0.9.0.0", dialog.CurrentAppVersion);
            // Closing the dialog ends this attempt before the login below.
            manager.OnAutoUpdateDialogClosed(dialog);

            // The server's minimum version logs in.
            config.CurrentAppVersion = "1.0.0.0";
            await Login();
        }

        [Fact]
        public async Task ConfirmedDowngradeIsOfferedAsOlderAndAClosedDialogCountsAsTheUsersNo()
        {
            SetSetting("au_confirm_load", true);
            files.Publish("older", Info("0.9.0.0", "stable"));
            var older = await Login("older");

            // The check goes on to open the update dialog, a WPF window, which Mono cannot load.
            var noWpf = await Assert.ThrowsAsync<FileNotFoundException>(() => manager.Check(older));
            // The check got as far as opening the dialog, so the older offer is already stored for
            // StartUpdate below.
            Assert.StartsWith("PresentationFramework,", noWpf.FileName);

            var dialog = new AutoUpdateViewModel();
            manager.StartUpdate(dialog);
            // A version below the current one is offered as older, with its branch, next to the
            // current version.
            Assert.Equal(AutoUpdateState.UpdateOlder, dialog.State);
            Assert.Equal("0.9.0.0", dialog.ApplicationVersion);
            Assert.Equal("stable", dialog.ApplicationBranch);
            Assert.Equal("1.0.0.0", dialog.CurrentAppVersion);

            // Closing without accepting counts as a refusal, so the next StartUpdate leaves the
            // dialog state unset.
            manager.OnAutoUpdateDialogClosed(dialog);
            var again = new AutoUpdateViewModel();
            manager.StartUpdate(again);
            Assert.Null(again.State);
        }

        [Fact]
        public void RestartRaisesNeedRestartOnceWhileClosingTheDialogRaisesNone()
        {
            // Counts NeedRestart raises: closing the dialog must leave it at 0, and saving must
            // raise it exactly once.
            var restarts = 0;
            EventHandler restart = (sender, e) => restarts++;
            RestartApplicationViewModel Dialog()
            {
                var viewModel = new RestartApplicationViewModel();
                // Each dialog is registered with the manager before its commands run, so the
                // manager handles that view model's close and save.
                manager.SetRestartApplicationViewModel(viewModel);
                // As the window does: it closes when asked and then tells the view model.
                viewModel.CloseInvoked += () => ((ICloseViewModel)viewModel).OnClosed();
                return viewModel;
            }

            manager.NeedRestart += restart;
            try
            {
                Dialog().CloseCommand.Execute(null);
                Assert.Equal(0, restarts);
                Dialog().SaveCommand.Execute(null);
                Assert.Equal(1, restarts);
            }
            finally
            {
                // The manager is a singleton, so a handler left attached would keep counting in
                // later tests.
                manager.NeedRestart -= restart;
            }
        }

        [Fact]
        public async Task UpdateIsDownloadedAndUnpackedIntoItsVersionedFoldersAndProbed()
        {
            // A newer launcher whose package holds no launcher file: only the settings are written back.
            SetSetting("au_confirm_load", true);
            // Confirmation is on to show that the install writes it back unchanged.
            var update = Update("game-clients/sm/app.zip");
            update.AppLauncherVersion = new Version(1, 1);
            // The launcher package is the components zip, which has no launcher file, so only the
            // launcher version is recorded.
            update.AppLauncherUrl = "game-clients/sm/components.zip";

            await manager.DownloadAndInstallUpdate(update, false);

            // Each package is unpacked into a folder named after its kind and version under the
            // application base.
            Assert.True(File.Exists(Path.Combine(Folder("app_1.1.0.0"), "ReleaseNotes.txt")));
            Assert.True(File.Exists(Path.Combine(Folder("components_1.1.0.0"), "Components.txt")));
            Assert.Equal("1.1.0.0", config.CurrentAppVersion);
            Assert.Equal("app_1.1.0.0", config.CurrentAppVersionPath);
            Assert.Equal("1.1.0.0", config.CurrentComVersion);
            Assert.Equal("components_1.1.0.0", config.CurrentComVersionPath);
            Assert.Equal(new Version(1, 1), config.AppLauncherVersion);
            // The install rewrites the settings, and au_confirm_load keeps the value set above.
            Assert.True(config.ConfirmLoad);
            // The standard assembly-binding namespace. privatePath lists the folders, relative to
            // the application base, where the runtime looks for assemblies, separated by
            // semicolons with the application folder first.
            XNamespace asm = "urn:schemas-microsoft-com:asm.v1";
            var probing = XDocument.Load(configPath).Descendants(asm + "probing").Single();
            Assert.Equal("app_1.1.0.0;components_1.1.0.0", (string)probing.Attribute("privatePath"));
        }

        [Fact]
        public async Task FailedDownloadKeepsTheCurrentVersion()
        {
            // The package is not served, so the download fails and the error message names the
            // file.
            var error = await Assert.ThrowsAsync<TorsatraException>(() => manager.DownloadAndInstallUpdate(Update("game-clients/sm/missing.zip"), false));

            Assert.Contains("missing.zip", error.Message);
            // Nothing is recorded or unpacked when the download fails: the version stays at the
            // constructor's value and no folder appears.
            Assert.Equal("1.0.0.0", config.CurrentAppVersion);
            Assert.False(Directory.Exists(Folder("app_1.1.0.0")));
        }
    }
}
