/*
 * Holds the ids of the nine ways a player must finish the tournaments of a play-tournaments
 * mission, such as reaching the final table. Each is read once from the transport object into a
 * get-only property. BLConstants builds it from playTournamentsMissionPlayerMust.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of how a player must finish the tournaments of a play-tournaments mission.
    /// </summary>
    public class BLPlayTournamentsMissionPlayerMust
    {
        /// <summary>
        /// A null transport is accepted and leaves all nine ids null, because ?. skips every
        /// GetBaseGUID call.
        /// </summary>
        public BLPlayTournamentsMissionPlayerMust(TPlayTournamentsMissionPlayerMust transport)
        {
            // Each of the nine ids is taken from the transport field of matching name,
            // independently of the others.
            EliminatedFirst = transport?.eliminatedFirst.GetBaseGUID();
            EliminatedOnBubble = transport?.eliminatedOnBubble.GetBaseGUID();
            ReachPrizes = transport?.reachPrizes.GetBaseGUID();
            ReachTop = transport?.reachTop.GetBaseGUID();
            ReachedFinalTable = transport?.reachedFinalTable.GetBaseGUID();
            TakePlace = transport?.takePlace.GetBaseGUID();
            WonTicket = transport?.wonTicket.GetBaseGUID();
            WinNothing = transport?.winNothing.GetBaseGUID();
            EliminatedBeforePrizes = transport?.eliminatedBeforePrizes.GetBaseGUID();
        }

        public BLBaseGUID EliminatedFirst { get; }

        public BLBaseGUID EliminatedOnBubble { get; }

        public BLBaseGUID ReachPrizes { get; }

        public BLBaseGUID ReachTop { get; }

        public BLBaseGUID ReachedFinalTable { get; }

        public BLBaseGUID TakePlace { get; }

        public BLBaseGUID WonTicket { get; }

        public BLBaseGUID WinNothing { get; }

        public BLBaseGUID EliminatedBeforePrizes { get; }
    }
}
