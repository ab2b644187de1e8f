using System.Configuration;
using Com.Torsatra.ServiceManager.General;

namespace Com.Torsatra.ServiceManager.Config.Settings
{
    /// <summary>
    /// The client's settings, read once from the appSettings of the program's configuration file.
    /// </summary>
    public class ClientSettingsConfig
    {
        private static readonly ClientSettingsConfig instance = new ClientSettingsConfig();

        private ClientSettingsConfig()
        {
            Font = ConfigurationManager.AppSettings["Font"] ?? AppConstants.DEFAULT_FONT;
            ServerUrl = ConfigurationManager.AppSettings["ServerUrl"];
            Login = ConfigurationManager.AppSettings["Login"];
            Password = ConfigurationManager.AppSettings["Password"];
        }

        public static ClientSettingsConfig Instance => instance;

        /// <summary>
        /// The font family the windows use; the program's default font when the setting is missing.
        /// </summary>
        public string Font { get; }

        /// <summary>
        /// The URL of the server the program logs in to at start; null when the setting is missing.
        /// </summary>
        public string ServerUrl { get; }

        /// <summary>
        /// The administrator's login name for that server.
        /// </summary>
        public string Login { get; }

        /// <summary>
        /// The administrator's password for that server.
        /// </summary>
        public string Password { get; }
    }
}
