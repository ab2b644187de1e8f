/*
 * Holds the ids of the four statuses of a player's tournament entry, read once into get-only
 * properties. BLConstants fills it from tournamentPlayerStatuses.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the statuses of a player's tournament entry.
    /// </summary>
    public class BLTournamentPlayerStatus
    {
        public BLTournamentPlayerStatus(TTournamentPlayerStatuses transport)
        {
            // If transport is null, ?. skips each call, and all four status ids stay null.
            Registered = transport?.registered.GetBaseGUID();
            Playing = transport?.playing.GetBaseGUID();
            Finished = transport?.finished.GetBaseGUID();
            Unregistered = transport?.unregistered.GetBaseGUID();
        }

        public BLBaseGUID Registered { get; }

        public BLBaseGUID Playing { get; }

        public BLBaseGUID Finished { get; }

        public BLBaseGUID Unregistered { get; }
    }
}
