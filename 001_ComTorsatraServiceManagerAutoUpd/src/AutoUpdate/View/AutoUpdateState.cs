namespace Com.Torsatra.ServiceManager.AutoUpdater.AutoUpdate.View
{
    /// <summary>
    /// Selects the dialog template. UpdateNotFound is reached only from IncompatibleVersion.
    /// </summary>
    public enum AutoUpdateState
    {
        IncompatibleVersion, // not found at the same version
        UpdateNotFound, // not found at all
        Update,
        UpdateOlder,
        InstallerUpdate
    }
}
