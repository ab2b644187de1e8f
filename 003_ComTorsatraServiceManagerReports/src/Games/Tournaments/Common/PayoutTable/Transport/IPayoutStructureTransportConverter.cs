namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Transport
{
    /// <summary>
    /// Builds a payout table of one kind from the server's transport of it.
    /// </summary>
    internal interface IPayoutStructureTransportConverter
    {
        BLBasePayoutTable Value { get; }
    }
}
