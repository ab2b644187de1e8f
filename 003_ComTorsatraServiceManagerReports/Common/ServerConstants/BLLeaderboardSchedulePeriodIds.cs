/*
 * Holds the ids of the six leaderboard schedule period types, from OnlyOnce to Yearly. They are
 * read once at construction and cannot change afterwards.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the contest (leaderboard) schedule period types.
    /// </summary>
    public class BLLeaderboardSchedulePeriodIds
    {
        public BLLeaderboardSchedulePeriodIds(TLeaderboardSchedulePeriodIds transport)
        {
            // When transport is null, the ?. operator stops each chain before GetBaseGUID, so
            // every period id stays null.
            OnlyOnce = transport?.onlyOnce.GetBaseGUID();
            Hourly = transport?.hourly.GetBaseGUID();
            Daily = transport?.daily.GetBaseGUID();
            Weekly = transport?.weekly.GetBaseGUID();
            Monthly = transport?.monthly.GetBaseGUID();
            Yearly = transport?.yearly.GetBaseGUID();
        }

        public BLBaseGUID OnlyOnce { get; }

        public BLBaseGUID Hourly { get; }

        public BLBaseGUID Daily { get; }

        public BLBaseGUID Weekly { get; }

        public BLBaseGUID Monthly { get; }

        public BLBaseGUID Yearly { get; }
    }
}
