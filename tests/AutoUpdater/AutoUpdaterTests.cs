using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

using Com.Torsatra.ServiceManager.AutoUpdater;
using Com.Torsatra.ServiceManager.AutoUpdater.AutoUpdate.View;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Config.Settings;
using Com.Torsatra.ServiceManager.General;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.AutoUpdater
{
    /// <summary>
    /// The update checks against the served update files. The settings are the test domain's
    /// configuration file, restored after each test; update folders land beside the tests and are
    /// deleted after each test.
    /// </summary>
    public class AutoUpdaterTests : IClassFixture<UpdateFilesServer>, IDisposable
    {
        private readonly UpdateFilesServer files;
        private readonly string configPath = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        private readonly string baseFolder = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
        private readonly string savedConfig;
        private readonly List<ServerConnect> servers = new List<ServerConnect>();
        private readonly AutoUpdaterConfig config = AutoUpdaterConfig.Instance;
        private readonly AutoUpdateManager manager = AutoUpdateManager.Instance;

        public AutoUpdaterTests(UpdateFilesServer files)
        {
            this.files = files;
            savedConfig = File.Exists(configPath) ? File.ReadAllText(configPath) : null;
            config.CurrentAppVersion = "1.0.0.0";
            config.CurrentAppBranch = "main";
            config.CurrentComVersion = "1.0.0.0";
            SetConfirmLoad(false);
        }

        public void Dispose()
        {
            foreach (var server in servers)
            {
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

        private ServerConnect Server(string folder = null)
        {
            var server = files.Server(folder);
            servers.Add(server);
            return server;
        }

        private void SetConfirmLoad(bool value)
        {
            var configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configPath }, ConfigurationUserLevel.None);
            configuration.AppSettings.Settings.Remove("au_confirm_load");
            configuration.AppSettings.Settings.Add("au_confirm_load", value.ToString());
            configuration.Save();
        }

        private static string Info(string version, string branch)
        {
            return $"<SiriusConfig><ApplicationVersion>{version}</ApplicationVersion><ApplicationBranch>{branch}</ApplicationBranch>"
                   + "<ApplicationUrl>game-clients/sm/app.zip</ApplicationUrl></SiriusConfig>";
        }

        private ServerClientUpdateInfo Update(string applicationUrl)
        {
            return new ServerClientUpdateInfo
            {
                Server = Server(),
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
            files.Publish("bad", "<SiriusConfig><ApplicationVersion>");
            var good = Server();
            var bad = Server("bad");
            var missing = Server("missing");

            await manager.Check(good);
            await manager.Check(bad);
            await manager.Check(missing);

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
                        loading.SetData(server, Encoding.ASCII.GetBytes(info));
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
        }

        [Fact]
        public async Task UnconfirmedDowngradeIsSkippedAndCountsAsTheUsersNo()
        {
            files.Publish("older", Info("0.9.0.0", "stable"));

            await manager.Check(Server("older"));

            Assert.Equal("0.9.0.0", manager.GetServerUpdateInfo(servers[0]).ApplicationVersion);
            Assert.Equal("1.0.0.0", config.CurrentAppVersion);
            Assert.False(Directory.Exists(Folder("app_0.9.0.0")));
            SetConfirmLoad(true);
            var dialog = new AutoUpdateViewModel();
            manager.StartUpdate(dialog);
            Assert.Null(dialog.State);
        }

        [Fact]
        public async Task ConfirmedDowngradeIsOfferedAsOlderAndAClosedDialogCountsAsTheUsersNo()
        {
            SetConfirmLoad(true);
            files.Publish("older", Info("0.9.0.0", "stable"));
            var older = Server("older");

            // The check goes on to open the update dialog, a WPF window, which cannot be made here.
            await Assert.ThrowsAnyAsync<Exception>(() => manager.Check(older));

            var dialog = new AutoUpdateViewModel();
            manager.StartUpdate(dialog);
            Assert.Equal(AutoUpdateState.UpdateOlder, dialog.State);
            Assert.Equal("0.9.0.0", dialog.ApplicationVersion);
            Assert.Equal("stable", dialog.ApplicationBranch);
            Assert.Equal("1.0.0.0", dialog.CurrentAppVersion);

            manager.OnAutoUpdateDialogClosed(dialog);
            var again = new AutoUpdateViewModel();
            manager.StartUpdate(again);
            Assert.Null(again.State);

            // With nothing left to offer, a dialog opened for an incompatible version says so.
            manager.ClearServerUpdateInfo(older);
            var incompatible = new AutoUpdateViewModel();
            incompatible.SetIncompatibleVersionState();
            manager.StartUpdate(incompatible);
            Assert.Equal(AutoUpdateState.UpdateNotFound, incompatible.State);
        }

        [Fact]
        public async Task UpdateIsDownloadedAndUnpackedIntoItsVersionedFoldersAndProbed()
        {
            await manager.DownloadAndInstallUpdate(Update("game-clients/sm/app.zip"), false);

            Assert.True(File.Exists(Path.Combine(Folder("app_1.1.0.0"), "ReleaseNotes.txt")));
            Assert.True(File.Exists(Path.Combine(Folder("components_1.1.0.0"), "Components.txt")));
            Assert.Equal("1.1.0.0", config.CurrentAppVersion);
            Assert.Equal("app_1.1.0.0", config.CurrentAppVersionPath);
            Assert.Equal("1.1.0.0", config.CurrentComVersion);
            Assert.Equal("components_1.1.0.0", config.CurrentComVersionPath);
            XNamespace asm = "urn:schemas-microsoft-com:asm.v1";
            var probing = XDocument.Load(configPath).Descendants(asm + "probing").Single();
            Assert.Equal("app_1.1.0.0;components_1.1.0.0", (string)probing.Attribute("privatePath"));
        }

        [Fact]
        public async Task FailedDownloadKeepsTheCurrentVersion()
        {
            var error = await Assert.ThrowsAsync<TorsatraException>(() => manager.DownloadAndInstallUpdate(Update("game-clients/sm/missing.zip"), false));

            Assert.Contains("missing.zip", error.Message);
            Assert.Equal("1.0.0.0", config.CurrentAppVersion);
            Assert.False(Directory.Exists(Folder("app_1.1.0.0")));
        }
    }
}
