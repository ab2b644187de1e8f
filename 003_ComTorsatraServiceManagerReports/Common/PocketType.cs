namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// The pockets of a wallet: its cash and its tournament money.
    /// </summary>
    public enum PocketType
    {
        Cash,

        Tm
    }
}
