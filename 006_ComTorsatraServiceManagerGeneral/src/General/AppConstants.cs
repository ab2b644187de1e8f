namespace Com.Torsatra.ServiceManager.General
{
    /// <summary>
    /// Names and defaults the whole program shares.
    /// </summary>
    public static class AppConstants
    {
        /// <summary>
        /// The name of the program's main log.
        /// </summary>
        public const string LogName_Main = "ServiceManager";

        /// <summary>
        /// The font that windows fall back on after the one the settings name.
        /// </summary>
        public const string DEFAULT_FONT = "Tahoma";

        /// <summary>
        /// Prefix of the folder an application update is unpacked into: app_&lt;version&gt;.
        /// </summary>
        public const string AU_app_folder_pref = "app";

        /// <summary>
        /// Prefix of the folder a components update is unpacked into: components_&lt;version&gt;.
        /// </summary>
        public const string AU_components_folder_pref = "components";
    }
}
