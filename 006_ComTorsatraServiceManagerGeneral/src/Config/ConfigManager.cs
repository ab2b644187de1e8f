using System;
using System.Configuration;

namespace Com.Torsatra.ServiceManager.Config
{
    /// <summary>
    /// The program-wide settings read from the program's configuration file.
    /// </summary>
    public static class ConfigManager
    {
        /// <summary>
        /// The folder the program is installed in, handed to the setup package on update: the
        /// PrefApplicationDir setting, or the folder the program runs from when the setting is absent.
        /// </summary>
        public static string PrefApplicationDir =>
            ConfigurationManager.AppSettings["PrefApplicationDir"] ?? AppDomain.CurrentDomain.BaseDirectory;
    }
}
