/*
 * Checks one or more servers for a newer client build and, once one is found, either installs it
 * silently or asks the user through a non-modal dialog. Each check downloads an XML info file per
 * server, hands the bytes to serversManager, and then calls StartUpdate, which picks the newest
 * known build and chooses one of three paths: an installer package, a confirm dialog, or a direct
 * update. A direct update downloads zip archives, unpacks them into versioned folders next to the
 * executable, can replace the launcher executable, and writes the new versions into
 * AutoUpdaterConfig. The state shared across these steps is updateInProgress, which blocks new
 * checks, and userAnswer, which records per version whether the user accepted it or declined it.
 * After a successful install a restart dialog is shown, and accepting it raises NeedRestart.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.AutoUpdater.AutoUpdate.View;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Config;
using Com.Torsatra.ServiceManager.Config.Settings;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Logging;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Application = System.Windows.Application;
using Window = System.Windows.Window;


namespace Com.Torsatra.ServiceManager.AutoUpdater {

	/// <summary>
	/// Process-wide coordinator reached only through Instance. Its fields are read and written from
	/// dialog callbacks and from async continuations without locking.
	/// </summary>
	public class AutoUpdateManager {

		#region Singleton

		/// <summary>
		/// volatile so the double-checked read in Instance sees a fully constructed object once
		/// another thread has published it.
		/// </summary>
		private static volatile AutoUpdateManager instance;
		private static readonly object mutex = new object();

		public static AutoUpdateManager Instance {
			get {
				// Double-checked locking: the outer test skips the lock after the first creation,
				// and the inner test stops two threads that both passed the outer test from each
				// creating an instance.
				if(instance == null) {
					lock(mutex) {
						if(instance == null) {
							instance = new AutoUpdateManager();
						}
					}
				}
				return instance;
			}
		}

		#endregion


		/// <summary>
		/// Periodic trigger; every tick calls CheckUpdateCallback, which starts a check of all
		/// active servers.
		/// </summary>
		private readonly HttpSearchUpdateProcess searchProcess;
		private readonly AutoUpdaterConfig autoUpdaterConfig;

		/// <summary>
		/// Maps a version string to the user's decision: true once installed, false once declined
		/// or skipped as a downgrade. Check and CheckOnLoginError clear it at the start of each
		/// run, so a declined version is offered again on the next check.
		/// </summary>
		private readonly IDictionary<string, bool> userAnswer = new Dictionary<string, bool>();
		private readonly LoadingServersManager serversManager = new LoadingServersManager();

		/// <summary>
		/// True from the moment a dialog is shown or an update starts until the dialog is closed or
		/// the update ends; while it is set, Check and CheckOnLoginError return at once.
		/// </summary>
		private bool updateInProgress;

		private AutoUpdateManager() {
			searchProcess = new HttpSearchUpdateProcess(CheckUpdateCallback);
			autoUpdaterConfig = AutoUpdaterConfig.Instance;
		}

		public void ClearServerUpdateInfo(IServer server) {
			serversManager.Clear(server);
		}

		public ServerClientUpdateInfo GetServerUpdateInfo(IServer server) {
			return serversManager.GetUpdateInfo(server);
		}

		#region Initialization

		private static string GetLauncherName() {
			return AppDomain.CurrentDomain.SetupInformation.ApplicationName;
		}

		private static string GetLauncherAppConfigName() {
			return GetLauncherName() + ".config";
		}

		private static string GetLauncherManifestName() {
			return GetLauncherName() + ".manifest";
		}

		private static string GetBackLauncherName() {
			return GetLauncherName() + ".back";
		}

		/// <summary>
		/// Prefixes the version to the launcher name, so version "2.1" and launcher "App.exe" give
		/// "2.1_App.exe". This is the temporary name the new launcher is extracted under.
		/// </summary>
		private static string GetNewLauncherName(string appVersion) {
			return appVersion + "_" + GetLauncherName();
		}

		/// <summary>
		/// The config period is in minutes and the timer takes milliseconds: 15 becomes 15 * 60 *
		/// 1000 = 900000.
		/// </summary>
		private void SetPeriod(long period) {
			searchProcess.Period = period * 60 * 1000;
		}

		#endregion


		#region Check update actions

		/// <summary>
		/// Call again after the config changes; it re-reads the period and starts or stops the
		/// timer to match Enable.
		/// </summary>
		public void CheckStatus() {
			SetPeriod(autoUpdaterConfig.Period);

			if(autoUpdaterConfig.Enable) {
				searchProcess.Start();
			} else {
				searchProcess.Stop();
			}
		}

		/// <summary>
		/// Opens the dialog before anything is downloaded, so the user sees the
		/// incompatible-version state at once. Only the given server is queried.
		/// </summary>
		public async Task CheckOnLoginError(ServerConnect server) {
			if(updateInProgress) {
				return;
			}

			LogTrace("Check updates on login error");
			userAnswer.Clear();

			await CheckOnLoginError(server, ShowAutoUpdateDialog());
		}

		/// <summary>
		/// Because the dialog is passed on, StartUpdate reuses it instead of opening a second
		/// window and shows "not found" in it when no build is known.
		/// </summary>
		internal async Task CheckOnLoginError(ServerConnect server, AutoUpdateViewModel dialog) {
			dialog.SetIncompatibleVersionState();

			await LoadDataFromServer(server, dialog);
		}

		private async Task Check(IReadOnlyList<ServerConnect> servers) {
			LogTrace("enter");
			if(updateInProgress) {
				return;
			}

			userAnswer.Clear();
			// An empty list stops here, after userAnswer has already been cleared.
			if(!servers.Any()) {
				return;
			}

			LogTrace($"Check starting for {servers.Count} servers.");
			await LoadData(servers);
		}

		public Task Check(ServerConnect server) {
			return Check(new[] { server });
		}

		public Task Check() {
			return Check(ServerManager.Instance.GetAllActiveServers());
		}

		/// <summary>
		/// The Task returned by Check is not awaited here, so the timer tick returns before the
		/// downloads finish.
		/// </summary>
		private void CheckUpdateCallback() {
			Check();
		}

		/// <summary>
		/// Runs once per server as its download completes. Returns early when no build is known,
		/// while serversManager still reports work in progress (a later server will call again), or
		/// when the user has already declined this version.
		/// </summary>
		internal void StartUpdate(AutoUpdateViewModel autoUpdateViewModel) {
			ServerClientUpdateInfo infoNewVersion = serversManager.GetLastVersion();
			if(infoNewVersion == null) {
				if(autoUpdateViewModel != null) {
					ClearAutoUpdateViewModel(autoUpdateViewModel);
					autoUpdateViewModel.SetUpdateNotFoundState();
				}
				return;
			}

			if(serversManager.InProgress()) {
				return;
			}

			string newVersionString = infoNewVersion.ApplicationVersion;
			if(userAnswer.ContainsKey(newVersionString) && userAnswer[newVersionString] == false) {
				return;
			}

			Version currentVersion = new Version(autoUpdaterConfig.CurrentAppVersion);
			Version newVersion = new Version(newVersionString);

			// For example, current 2.0 and offered 1.9 give a downgrade; the silent path below
			// then records 1.9 as declined rather than installing it.
			bool isVersionDowngrade = currentVersion > newVersion;

			// Installer path: taken only when the offered launcher version is newer than the
			// configured one and the app runs from inside a Windows or Program Files folder.
			if(CheckVersion(infoNewVersion.AppLauncherVersion, autoUpdaterConfig.AppLauncherVersion) && CheckAppDir()) {
				// The flag is set before the dialog is created and reset only if creating or
				// filling it throws; otherwise the dialog's Saved or Closed handler clears it.
				try {
					updateInProgress = true;
					autoUpdateViewModel = autoUpdateViewModel ?? ShowAutoUpdateDialog();
					autoUpdateViewModel.SetInstallerUpdateState(infoNewVersion, autoUpdaterConfig);
				} catch(Exception) {
					updateInProgress = false;
					throw;
				}
			} else if(autoUpdaterConfig.ConfirmLoad) {
				try {
					updateInProgress = true;
					autoUpdateViewModel = autoUpdateViewModel ?? ShowAutoUpdateDialog();
					autoUpdateViewModel.SetUpdateState(infoNewVersion, autoUpdaterConfig, isVersionDowngrade);
				} catch(Exception) {
					updateInProgress = false;
					throw;
				}
			} else {
				if(isVersionDowngrade) {
					userAnswer[newVersionString] = false;
				} else {
					// Update runs without being awaited; it catches its own errors and resets
					// updateInProgress itself.
					Update(infoNewVersion);
				}
			}
		}

		#endregion


		#region Load data

		/// <summary>
		/// Queries all servers in parallel. Each server runs StartUpdate on its own as its download
		/// finishes, so the decision can be made more than once per check.
		/// </summary>
		private async Task LoadData(IReadOnlyList<ServerConnect> servers) {
			await Task.WhenAll(servers.Select(server => LoadDataFromServer(server)).ToList());
		}

		private async Task<byte[]> DownloadUpdateInfo(ServerConnect server) {
			try {
				LogTrace($"Load update info starting for server: '{server}'");

				Uri uri = new Uri(new Uri(server.Url), UPDATES_INFO_URI);
				HttpClient client = new HttpClient();

				using(HttpResponseMessage response = await client.GetAsync(uri)) {
					LogTrace("Load update info done for server: '" + server.Url + "'");

					// A failed status, an empty body, or any exception all give null, which
					// SetClientUpdateInfo then records as a server failure.
					if(!response.IsSuccessStatusCode) {
						HandleHttpError(server, response.StatusCode);
						return null;
					}

					byte[] buffer = await response.Content.ReadAsByteArrayAsync();
					if(buffer == null || !buffer.Any()) {
						return null;
					}

					return buffer;
				}
			} catch(Exception ex) {
				Logger.Instance.GetLog(AppConstants.LogName_Main).error($"Unknown error occured during downloading update information from server: '{server}'", ex);
			}

			return null;
		}

		private async Task LoadDataFromServer(ServerConnect server, AutoUpdateViewModel autoUpdateViewModel = null) {
			byte[] infoBytes = await DownloadUpdateInfo(server);
			// If the user closed the dialog while the download was running, nothing is recorded
			// and no update is started for this server.
			if(autoUpdateViewModel?.IsClosed == true) {
				return;
			}

			SetClientUpdateInfo(server, infoBytes);
			StartUpdate(autoUpdateViewModel);
		}


		/// <summary>
		/// A 404 is logged only as a warning, because a server may simply publish no update info;
		/// any other failed status is logged as an error.
		/// </summary>
		private void HandleHttpError(ServerConnect server, HttpStatusCode statusCode) {
			if(statusCode == HttpStatusCode.NotFound) {
				UpdateLogHelper.LogWarning("Update information downloading finished with error. Server: '" + server.Url + "'", GetType(), new WebException(statusCode.ToString()));
			} else {
				UpdateLogHelper.LogError("Update information downloading finished with error. Server: '" + server.Url + "'", GetType(), new WebException(statusCode.ToString()));
			}
		}

		#endregion


		#region Update

		/// <summary>
		/// The only place that performs an update. Errors are reported through MessageHelper and
		/// not rethrown, so callers that ignore the returned Task do not lose them, and the finally
		/// block always clears updateInProgress.
		/// </summary>
		private async Task Update(ServerClientUpdateInfo infoNewVersion, bool isInstallerUpdate = false) {
			updateInProgress = true;

			try {
				await DownloadAndInstallUpdate(infoNewVersion, isInstallerUpdate);
				ShowRestartApplicationDialog();
			} catch(Exception ex) {
				MessageHelper.ProcessGUIError(ex);
			} finally {
				updateInProgress = false;
			}
		}

		/// <summary>
		/// Case-insensitive substring test: a base directory under the Program Files folder, for
		/// example, contains that folder's path and returns true.
		/// </summary>
		private static bool CheckAppDir() {
			Environment.SpecialFolder[] systemFolders = {
				Environment.SpecialFolder.System,
				Environment.SpecialFolder.SystemX86,
				Environment.SpecialFolder.Windows,
				Environment.SpecialFolder.Startup,
				Environment.SpecialFolder.Programs,
				Environment.SpecialFolder.ProgramFiles,
				Environment.SpecialFolder.ProgramFilesX86
			};

			string appDir = AppDomain.CurrentDomain.BaseDirectory.ToLower();
			return systemFolders.Select(folder => Environment.GetFolderPath(folder).ToLower()).Any(appDir.Contains);
		}

		/// <summary>
		/// On success the version is stored as accepted, so StartUpdate will not offer it again
		/// until userAnswer is cleared.
		/// </summary>
		internal async Task DownloadAndInstallUpdate(ServerClientUpdateInfo updateInfo, bool isInstallerUpdate) {
			var newVersionString = updateInfo.ApplicationVersion;

			if(isInstallerUpdate) {
				var uri = new Uri(new Uri(updateInfo.Server.Url), SM_MSI_URI);
				await DownloadServiceManagerSetup(uri);
			} else {
				await DownloadAndInstallUpdate(updateInfo);
			}

			userAnswer[newVersionString] = true;
		}

		// download and start MSI setup package
		private async Task DownloadServiceManagerSetup(Uri uri) {
			try {
				var fileName = @"ServiceManagerSetup.msi";
				var filePath = Path.Combine(Path.GetTempPath(), fileName);

				LogTrace($"Started to load {fileName} from '{uri}'");
				// Twenty minutes, much longer than the default HttpClient timeout, because the
				// whole installer is downloaded in this one request.
				var timeout = new TimeSpan(0, 20, 0);
				var response = await new HttpClient {
					Timeout = timeout
				}.GetStreamAsync(uri);
				// download file
				using(var fileStream = new FileStream(filePath, FileMode.Create)) {
					response.CopyTo(fileStream);
				}
				LogTrace($"Complete to load {fileName} from '{uri}'");

				StartServiceManagerSetup(filePath);
				
			} catch(HttpRequestException ex) {
				MessageHelper.ShowErrorMessage(ex.InnerException != null ? ex.InnerException.Message : ex.Message);
			}
		}

		// start MSI setup package as separate process
		private void StartServiceManagerSetup(string filePath) {
			// Passes the current preferred directory to the installer as a quoted property, so a
			// path that contains spaces stays one argument.
			var arguments = "PREF_APPLICATION_DIR=\"" + ConfigManager.PrefApplicationDir + "\"";

			var startInfo = new ProcessStartInfo(filePath);
			// Asks the shell to show its own error dialog if the package cannot be launched.
			startInfo.ErrorDialog = true;
            startInfo.Arguments = arguments;

			LogTrace($"Start ServiceManagerSetup.msi with command line params: {arguments}");
			Process.Start(startInfo);
		}


		#region View

		/// <summary>
		/// Shown with Show, not ShowDialog, so the call returns at once and the user's answer
		/// arrives later through the Saved and Closed events.
		/// </summary>
		private AutoUpdateViewModel ShowAutoUpdateDialog() {
			var viewModel = new AutoUpdateViewModel();
			viewModel.Saved += OnAutoUpdateDialogSaved;
			viewModel.Closed += OnAutoUpdateDialogClosed;

			Window dialog = new AutoUpdateWindow(viewModel) {
				Owner = MainWindow,
				ShowInTaskbar = false
			};
			dialog.Show();

			return viewModel;
		}

		/// <summary>
		/// Handlers are removed first, so each dialog triggers at most one save or close action;
		/// the Update task is not awaited.
		/// </summary>
		private void OnAutoUpdateDialogSaved(SaveViewModel viewModel) {
			var autoUpdateViewModel = (AutoUpdateViewModel)viewModel;
			ClearAutoUpdateViewModel(autoUpdateViewModel);

			Update(autoUpdateViewModel.ServerClientUpdateInfo, autoUpdateViewModel.IsInstallerUpdate);
		}

		/// <summary>
		/// Closing without saving counts as declining the shown version, which blocks it until
		/// userAnswer is next cleared.
		/// </summary>
		internal void OnAutoUpdateDialogClosed(BaseViewModel viewModel) {
			var autoUpdateViewModel = (AutoUpdateViewModel)viewModel;
			ClearAutoUpdateViewModel(autoUpdateViewModel);

			ServerClientUpdateInfo updateInfo = autoUpdateViewModel.ServerClientUpdateInfo;
			if(updateInfo != null) {
				userAnswer[updateInfo.ApplicationVersion] = false;
			}

			updateInProgress = false;
		}

		private void ClearAutoUpdateViewModel(AutoUpdateViewModel autoUpdateViewModel) {
			autoUpdateViewModel.Saved -= OnAutoUpdateDialogSaved;
			autoUpdateViewModel.Closed -= OnAutoUpdateDialogClosed;
		}

		#endregion


		/// <summary>
		/// The server is registered every time; null bytes, from any download failure, are reported
		/// as a failure instead of as data.
		/// </summary>
		private void SetClientUpdateInfo(ServerConnect server, byte[] bytes) {
			serversManager.SetServer(server);

			if(bytes != null) {
				serversManager.SetData(server, bytes);
			} else {
				serversManager.ServerFailed(server);
			}
		}


		#region View

		private void ShowRestartApplicationDialog() {
			var viewModel = new RestartApplicationViewModel();
			Window dialog = new RestartApplicationWindow(viewModel) {
				Owner = MainWindow,
				ShowInTaskbar = false
			};
			// Handlers are attached before Show so that no event is missed.
			SetRestartApplicationViewModel(viewModel);
			dialog.Show();
		}

		internal void SetRestartApplicationViewModel(RestartApplicationViewModel restartApplicationViewModel) {
			restartApplicationViewModel.Saved += OnRestartApplicationDialogSaved;
			restartApplicationViewModel.Closed += OnRestartApplicationDialogClosed;
		}

		private void OnRestartApplicationDialogSaved(SaveViewModel viewModel) {
			var restartApplicationViewModel = (RestartApplicationViewModel)viewModel;
			ClearRestartApplicationViewModel(restartApplicationViewModel);

			// Raised with a null sender because the manager is static-scoped; subscribers perform
			// the actual restart.
			NeedRestart?.Invoke(null, EventArgs.Empty);
			updateInProgress = false;
		}

		private void OnRestartApplicationDialogClosed(BaseViewModel viewModel) {
			var restartApplicationViewModel = (RestartApplicationViewModel)viewModel;
			ClearRestartApplicationViewModel(restartApplicationViewModel);

			updateInProgress = false;
		}

		private void ClearRestartApplicationViewModel(RestartApplicationViewModel restartApplicationViewModel) {
			restartApplicationViewModel.Saved -= OnRestartApplicationDialogSaved;
			restartApplicationViewModel.Closed -= OnRestartApplicationDialogClosed;
		}

		#endregion

		#region Download update

		/// <summary>
		/// An absolute URL from the info file is used as given; a relative one is resolved against
		/// the server URL, following the same rules as UPDATES_INFO_URI.
		/// </summary>
		private static string GetFullUrl(string url, string serverUrl) {
			if(Uri.TryCreate(url, UriKind.Absolute, out var _)) {
				return url;
			}

			var uri = new Uri(new Uri(serverUrl), url);
			return uri.AbsoluteUri;
		}

		/// <summary>
		/// True only when a new version exists and is greater than the old one, or there is no old
		/// one. Examples: 2.1 over 2.0 is true, any version over null is true, null is false, and
		/// 2.0 over 2.0 is false.
		/// </summary>
		private static bool CheckVersion(Version newVersion, Version oldVersion) {
			return newVersion != null && (oldVersion == null || oldVersion < newVersion);
		}

		/// <summary>
		/// Ordered so that the config is updated only after each archive has been unpacked; if a
		/// download or extraction throws, the stored versions stay unchanged.
		/// </summary>
		private async Task DownloadAndInstallUpdate(ServerClientUpdateInfo infoNewVersion) {
			var newAppVersion = infoNewVersion.ApplicationVersion;
			var newComVersion = infoNewVersion.ComponentsVersion;

			var server = infoNewVersion.Server;
			var serverUrl = server.Url;

			var fullAppUrl = GetFullUrl(infoNewVersion.UrlApplicationUpdateFile, serverUrl);

			var frameworkRuntime = autoUpdaterConfig.FrameworkRuntime;
			var frameworkVersion = autoUpdaterConfig.FrameworkVersion;
			// These values are captured before the launcher files, including the launcher's
			// .config, are replaced, and they are assigned back to the config right afterwards.
			var previousAppVersion = autoUpdaterConfig.CurrentAppVersion;
			var previousCompVersion = autoUpdaterConfig.CurrentComVersion;
			var previousAppBranch = autoUpdaterConfig.CurrentAppBranch;
			var writeUpdatesToFile = autoUpdaterConfig.WriteUpdatesToFile;

			var previousAppVersionPath = autoUpdaterConfig.CurrentAppVersionPath;
			var previousCompVersionPath = autoUpdaterConfig.CurrentComVersionPath;
			var previousPrefApplicationDir = autoUpdaterConfig.PrefApplicationDir;

			if(await CheckAndUpdateLauncherFiles(infoNewVersion, serverUrl)) {
				autoUpdaterConfig.PrefApplicationDir = previousPrefApplicationDir;
				autoUpdaterConfig.CurrentAppVersion = previousAppVersion;
				autoUpdaterConfig.CurrentAppVersionPath = previousAppVersionPath;
				autoUpdaterConfig.CurrentAppBranch = previousAppBranch;
				autoUpdaterConfig.CurrentComVersion = previousCompVersion;
				autoUpdaterConfig.CurrentComVersionPath = previousCompVersionPath;
				autoUpdaterConfig.WriteUpdatesToFile = writeUpdatesToFile;
				autoUpdaterConfig.UpdatePrivatePath();
			}

			if(CheckVersion(infoNewVersion.FrameworkRuntime, frameworkRuntime)) {
				autoUpdaterConfig.FrameworkRuntime = infoNewVersion.FrameworkRuntime;
			}

			if(CheckVersion(infoNewVersion.FrameworkVersion, frameworkVersion)) {
				autoUpdaterConfig.FrameworkVersion = infoNewVersion.FrameworkVersion;
			}

			LogTrace("Started to load 'app Update' from '" + fullAppUrl + "'");
			var appUpdate = await LoadUpdate(fullAppUrl);
			LogTrace("Complete to load 'app Update' from '" + fullAppUrl + "'");

			MemoryStream comUpdate = null;
			// Version(string) throws on a null or malformed string. The components archive is
			// downloaded only when its version is greater than the installed one.
			if(CheckVersion(new Version(newComVersion), new Version(previousCompVersion))) {
				var fullComUrl = GetFullUrl(infoNewVersion.UrlComponentsUpdateFile, serverUrl);

				LogTrace("Started to load 'com Update' from '" + fullComUrl + "'");
				comUpdate = await LoadUpdate(fullComUrl);
				LogTrace("Complete to load 'com Update' from '" + fullComUrl + "'");
			}

			var state = writeUpdatesToFile ? @"Enabled" : @"Disabled";
			LogTrace($"'write_updates_to_file' option is {state}");

			// Produces a suffix made of an underscore, an eight-digit date, an underscore and a
			// six-digit time, so files written in earlier runs are not overwritten.
			var timeStamp = DateTime.Now.ToString("_yyyyMMdd_HHmmss");

			if(writeUpdatesToFile) {
				WriteStreamToFile(appUpdate, "app_update" + timeStamp);
			}

			var unpackAppPath = GetFilesPath(AppConstants.AU_app_folder_pref, newAppVersion);

			LogTrace("Started to extract application update to folder: '" + unpackAppPath + "'");
			UnpackUpdate(appUpdate, unpackAppPath);
			LogTrace("Extract application update completed successfully");

			autoUpdaterConfig.CurrentAppVersion = newAppVersion;
			autoUpdaterConfig.CurrentAppVersionPath = GetPath(AppConstants.AU_app_folder_pref, newAppVersion);
			autoUpdaterConfig.CurrentAppBranch = infoNewVersion.ApplicationBranch;

			if(comUpdate != null) {
				if(writeUpdatesToFile) {
					WriteStreamToFile(comUpdate, "com_update" + timeStamp);
				}

				var unpackComPath = GetFilesPath(AppConstants.AU_components_folder_pref, newComVersion);

				LogTrace("Started to extract common update to folder: '" + unpackComPath + "'");
				UnpackUpdate(comUpdate, unpackComPath);
				LogTrace("Extract common update completed successfully");

				autoUpdaterConfig.CurrentComVersion = newComVersion;
				autoUpdaterConfig.CurrentComVersionPath = GetPath(AppConstants.AU_components_folder_pref, newComVersion);
			}

			autoUpdaterConfig.UpdatePrivatePath();
		}

		/// <summary>
		/// Returns true only when a newer launcher was downloaded, extracted and swapped in. The
		/// executable is extracted under a version-prefixed name, while the .config and .manifest
		/// files overwrite the current ones directly.
		/// </summary>
		private async Task<bool> CheckAndUpdateLauncherFiles(ServerClientUpdateInfo infoNewVersion, string serverUrl) {
			if(!CheckVersion(infoNewVersion.AppLauncherVersion, autoUpdaterConfig.AppLauncherVersion)) {
				return false;
			}

			var fullUrl = GetFullUrl(infoNewVersion.AppLauncherUrl, serverUrl);

			LogTrace("Started to load 'Launcher update' from '" + fullUrl + "'");
			var updateStream = await LoadUpdate(fullUrl);
			LogTrace("Complete to load 'Launcher update' from '" + fullUrl + "'");

			if(updateStream == null) {
				return false;
			}

			var appConfigName = GetLauncherAppConfigName();
			var manifestName = GetLauncherManifestName();

			var appVersion = infoNewVersion.ApplicationVersion;
			var files = new Dictionary<string, string> {
				{ GetLauncherName(), GetNewLauncherName(appVersion) },
				{ appConfigName, appConfigName },
				{ manifestName, manifestName }
			};

			LogTrace("Started to extract Launcher update to folder");
			ExtractFilesFromZip(updateStream, files);
			LogTrace("Extract Launcher update completed successfully");

			UpdateLauncher(appVersion);
			autoUpdaterConfig.AppLauncherVersion = infoNewVersion.AppLauncherVersion;

			return true;
		}

		/// <summary>
		/// Relative names resolve against the process's current directory. The running launcher is
		/// moved to the .back name, and the new one takes its place.
		/// </summary>
		private static void UpdateLauncher(string applicationVersion) {
			var launcherName = GetLauncherName();
			var newLauncher = GetNewLauncherName(applicationVersion);
			var backLauncher = GetBackLauncherName();

			if(!File.Exists(newLauncher)) {
				return;
			}

			// File.Move throws when the target exists, so the previous backup is removed first.
			if(File.Exists(backLauncher)) {
				File.Delete(backLauncher);
			}

			File.Move(launcherName, backLauncher);
			File.Move(newLauncher, launcherName);
		}


		/// <summary>
		/// Debug copy of a downloaded archive written next to the executable; it is enabled by the
		/// write_updates_to_file option.
		/// </summary>
		private void WriteStreamToFile(Stream update, string updateName) {
			var zipFileName = updateName + @".zip";
			var filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, zipFileName);

			LogTrace("Started 'Update' copying to file: '" + filePath + "'");

			try {
				using(FileStream fileStream = new FileStream(filePath, FileMode.Create)) {
					update.CopyTo(fileStream);
				}
				// The copy leaves the stream at its end, and UnpackUpdate reads the same stream
				// afterwards, so the position is reset.
				update.Position = 0;
				LogTrace("Copying 'Update' complete to file: '" + filePath + "'");
			} catch(Exception ex) {
				throw new TorsatraException("Unknown error occured while copying update to file.", ex);
			}
		}

		/// <summary>
		/// The whole archive is held in memory. Every failure is wrapped in TorsatraException, and
		/// transport errors also name the URL.
		/// </summary>
		private static async Task<MemoryStream> LoadUpdate(string url) {
			try {
				HttpClient httpClient = new HttpClient();
				return new MemoryStream(await httpClient.GetByteArrayAsync(url));
			} catch(HttpRequestException ex) {
				throw new TorsatraException($"Unable to download file: {url}.", ex);
			} catch(Exception ex) {
				throw new TorsatraException("Unknown error occured while downloading update data.", ex);
			}
		}

		/// <summary>
		/// Clears any folder left from an earlier install of the same version, so no stale files
		/// remain. GetPath("X", "2.1") gives a folder "X_2.1" under the application base.
		/// </summary>
		private static string GetFilesPath(string name, string version) {
			var path = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, GetPath(name, version));

			if(Directory.Exists(path)) {
				Directory.Delete(path, true);
			}

			Directory.CreateDirectory(path);

			return path;
		}

		private static string GetPath(string path, string version) {
			return path + "_" + version;
		}

		/// <summary>
		/// Adding a trailing separator makes the prefix test exact: base "C:\app_1\" does not match
		/// "C:\app_10\f.dll", which it would without the separator.
		/// </summary>
		private void UnpackUpdate(Stream stream, string path) {
			var archive = new ZipArchive(stream);
			var basePath = Path.GetFullPath(path);
			if(!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal)) {
				basePath += Path.DirectorySeparatorChar;
			}
			foreach(ZipArchiveEntry file in archive.Entries) {
				var fileName = Path.GetFullPath(Path.Combine(basePath, file.FullName));
				// An entry whose name climbs out of the folder, for example "..\evil.dll",
				// resolves outside basePath, and the whole unpack stops with an exception.
				if(!fileName.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)) {
					throw new TorsatraException("Zip entry '" + file.FullName + "' is outside of the target folder '" + path + "'", null);
				}
				ExtractFileFromZip(fileName, file);
			}
		}

		/// <summary>
		/// Entries are matched by their file name alone, so a matching name in any subfolder of the
		/// archive is extracted; a later duplicate overwrites an earlier one.
		/// </summary>
		private void ExtractFilesFromZip(Stream stream, IReadOnlyDictionary<string, string> files) {
			ZipArchive archive = new ZipArchive(stream);
			foreach(ZipArchiveEntry file in archive.Entries) {
				string name = file.Name;
				if(files.TryGetValue(name, out string fileName)) {
					ExtractFileFromZip(fileName, file);
				}
			}
		}

		/// <summary>
		/// FileMode.Create truncates an existing file; any failure is rethrown as TorsatraException
		/// carrying the target path.
		/// </summary>
		private void ExtractFileFromZip(string fileName, ZipArchiveEntry entry) {
			try {
				using(Stream stream = entry.Open()) {
					using(FileStream fileStream = new FileStream(fileName, FileMode.Create)) {
						stream.CopyTo(fileStream);
					}
				}
				LogTrace("Successful extraction zip part to '" + fileName + "'");
			} catch(Exception ex) {
				throw new TorsatraException("Unknown error occured while extraction zip part to '" + fileName + "'", ex);
			}
		}

		#endregion


		/// <summary>
		/// CallerMemberName fills method with the calling member's name, so log lines show where
		/// they came from without passing it by hand.
		/// </summary>
		private void LogTrace(string message, [CallerMemberName] string method = null) {
			UpdateLogHelper.LogTrace(message, GetType(), method);
		}

		#endregion


		/// <summary>
		/// Owner for both dialogs, so they stay above the main window.
		/// </summary>
		private static Window MainWindow => Application.Current.MainWindow;

		/// <summary>
		/// Both paths are relative and are resolved against each server's base URL.
		/// </summary>
		private const string UPDATES_INFO_URI = "game-clients/sm/autoupdate.xml";
		private const string SM_MSI_URI = "game-clients/sm/sm.msi";

		/// <summary>
		/// Raised only when the user accepts the restart dialog that follows a successful update.
		/// </summary>
		public event EventHandler NeedRestart;
	}
}
