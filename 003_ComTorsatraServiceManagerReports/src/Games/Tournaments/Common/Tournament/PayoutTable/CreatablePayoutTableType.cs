namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable
{
    /// <summary>
    /// The kind of payout table an editor lets its admin create from the table picker.
    /// </summary>
    internal enum CreatablePayoutTableType
    {
        CashByPlace,

        Satellite,

        Windfall
    }
}
