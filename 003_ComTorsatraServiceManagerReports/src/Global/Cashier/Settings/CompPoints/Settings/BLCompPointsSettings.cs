namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.CompPoints.Settings
{
    /// <summary>
    /// The server's comp points settings, as far as tournament editors need them: whether comp
    /// points are on at all.
    /// </summary>
    internal class BLCompPointsSettings
    {
        public BLCompPointsSettings(bool compPointsEnabled)
        {
            CompPointsEnabled = compPointsEnabled;
        }

        public bool CompPointsEnabled { get; }
    }
}
