using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Com.Torsatra.ServiceManager.Config.Settings
{
    /// <summary>
    /// The update settings of the program, kept in the appSettings of the launcher's configuration
    /// file (the running exe's .config). Each value is read from the file when asked for and written
    /// back to it when set, so a configuration file that an update replaced takes the values set
    /// after it.
    /// </summary>
    public class AutoUpdaterConfig
    {
        private const string PERIOD = "au_period";
        private const string ENABLE = "au_enable";
        private const string CONFIRM_LOAD = "au_confirm_load";
        private const string CURRENT_APP_VERSION = "current_app_version";
        private const string CURRENT_APP_VERSION_PATH = "current_app_version_path";
        private const string CURRENT_APP_BRANCH = "current_app_branch";
        private const string CURRENT_COM_VERSION = "current_com_version";
        private const string CURRENT_COM_VERSION_PATH = "current_com_version_path";
        private const string APP_LAUNCHER_VERSION = "app_launcher_version";
        private const string FRAMEWORK_RUNTIME = "framework_runtime";
        private const string FRAMEWORK_VERSION = "framework_version";
        private const string WRITE_UPDATES_TO_FILE = "write_updates_to_file";
        // The key ConfigManager.PrefApplicationDir reads.
        private const string PREF_APPLICATION_DIR = "PrefApplicationDir";

        private const long DEFAULT_PERIOD = 30;
        private const string DEFAULT_VERSION = "1.0.0.0";

        private static readonly XNamespace asmV1 = "urn:schemas-microsoft-com:asm.v1";

        private static readonly AutoUpdaterConfig instance = new AutoUpdaterConfig();

        private readonly string path;

        private AutoUpdaterConfig()
        {
            path = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        }

        public static AutoUpdaterConfig Instance => instance;

        /// <summary>
        /// Minutes between two update checks; 30 when the setting is missing.
        /// </summary>
        public long Period => long.TryParse(Get(PERIOD), NumberStyles.Integer, CultureInfo.InvariantCulture, out var period) ? period : DEFAULT_PERIOD;

        /// <summary>
        /// Whether the program checks for updates on its timer; false when the setting is missing.
        /// </summary>
        public bool Enable => GetBool(ENABLE);

        /// <summary>
        /// Whether the user confirms an update before it loads; without it updates load silently and
        /// downgrades are skipped.
        /// </summary>
        public bool ConfirmLoad => GetBool(CONFIRM_LOAD);

        /// <summary>
        /// The version of the application the launcher runs; 1.0.0.0 when the setting is missing.
        /// </summary>
        public string CurrentAppVersion
        {
            get => Get(CURRENT_APP_VERSION) ?? DEFAULT_VERSION;
            set => Set(CURRENT_APP_VERSION, value);
        }

        /// <summary>
        /// The folder of the current application, relative to the program's folder (app_&lt;version&gt;).
        /// </summary>
        public string CurrentAppVersionPath
        {
            get => Get(CURRENT_APP_VERSION_PATH);
            set => Set(CURRENT_APP_VERSION_PATH, value);
        }

        /// <summary>
        /// The branch the current application was built from.
        /// </summary>
        public string CurrentAppBranch
        {
            get => Get(CURRENT_APP_BRANCH);
            set => Set(CURRENT_APP_BRANCH, value);
        }

        /// <summary>
        /// The version of the current components; 1.0.0.0 when the setting is missing.
        /// </summary>
        public string CurrentComVersion
        {
            get => Get(CURRENT_COM_VERSION) ?? DEFAULT_VERSION;
            set => Set(CURRENT_COM_VERSION, value);
        }

        /// <summary>
        /// The folder of the current components, relative to the program's folder (components_&lt;version&gt;).
        /// </summary>
        public string CurrentComVersionPath
        {
            get => Get(CURRENT_COM_VERSION_PATH);
            set => Set(CURRENT_COM_VERSION_PATH, value);
        }

        /// <summary>
        /// The version of the launcher exe; null when unknown.
        /// </summary>
        public Version AppLauncherVersion
        {
            get => GetVersion(APP_LAUNCHER_VERSION);
            set => Set(APP_LAUNCHER_VERSION, value?.ToString());
        }

        /// <summary>
        /// The .NET runtime version the program needs; null when unknown.
        /// </summary>
        public Version FrameworkRuntime
        {
            get => GetVersion(FRAMEWORK_RUNTIME);
            set => Set(FRAMEWORK_RUNTIME, value?.ToString());
        }

        /// <summary>
        /// The .NET Framework version the program needs; null when unknown.
        /// </summary>
        public Version FrameworkVersion
        {
            get => GetVersion(FRAMEWORK_VERSION);
            set => Set(FRAMEWORK_VERSION, value?.ToString());
        }

        /// <summary>
        /// Whether downloaded update packages are also saved as zip files beside the program.
        /// </summary>
        public bool WriteUpdatesToFile
        {
            get => GetBool(WRITE_UPDATES_TO_FILE);
            set => Set(WRITE_UPDATES_TO_FILE, value.ToString());
        }

        /// <summary>
        /// The folder the program is installed in, as the setup package was told; null when missing.
        /// </summary>
        public string PrefApplicationDir
        {
            get => Get(PREF_APPLICATION_DIR);
            set => Set(PREF_APPLICATION_DIR, value);
        }

        /// <summary>
        /// Points the assembly probing path of the launcher's configuration file at the current
        /// application and components folders, so that the next start loads them.
        /// </summary>
        public void UpdatePrivatePath()
        {
            var privatePath = string.Join(";", new[] { CurrentAppVersionPath, CurrentComVersionPath }.Where(p => !string.IsNullOrEmpty(p)));

            var document = XDocument.Load(path);
            var runtime = Element(document.Root, "runtime");
            var assemblyBinding = Element(runtime, asmV1 + "assemblyBinding");
            Element(assemblyBinding, asmV1 + "probing").SetAttributeValue("privatePath", privatePath);
            document.Save(path);
        }

        private static XElement Element(XElement parent, XName name)
        {
            var element = parent.Element(name);
            if (element == null)
            {
                element = new XElement(name);
                parent.Add(element);
            }
            return element;
        }

        private Configuration Open()
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = path };
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }

        private string Get(string key)
        {
            return Open().AppSettings.Settings[key]?.Value;
        }

        private bool GetBool(string key)
        {
            return bool.TryParse(Get(key), out var value) && value;
        }

        private Version GetVersion(string key)
        {
            var value = Get(key);
            return string.IsNullOrWhiteSpace(value) ? null : new Version(value);
        }

        /// <summary>
        /// Writes the value to the file; null removes the setting, and leaves the file as it is when
        /// the setting is missing.
        /// </summary>
        private void Set(string key, string value)
        {
            var configuration = Open();
            var settings = configuration.AppSettings.Settings;
            if (value == null && settings[key] == null)
            {
                return;
            }
            settings.Remove(key);
            if (value != null)
            {
                settings.Add(key, value);
            }
            configuration.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
