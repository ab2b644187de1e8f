using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable
{
    /// <summary>
    /// A payout table: its name and id (null for a table not yet saved); the kinds add their rows.
    /// </summary>
    internal abstract class BLBasePayoutTable
    {
        protected BLBasePayoutTable(string name, BLBaseGUID id)
        {
            Name = name;
            Id = id;
        }

        public string Name { get; }

        public BLBaseGUID Id { get; }
    }
}
