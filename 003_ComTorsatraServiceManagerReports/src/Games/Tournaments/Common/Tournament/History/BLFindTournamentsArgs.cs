/*
 * Carries the filters of a tournament search and turns them into the transport sent to the server.
 * Type ids and statuses are converted to prepared guids only when GetTransport is called, with
 * each status mapped to its server id through the full status table given at construction.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.History
{
    /// <summary>
    /// Searches tournaments of the kinds, statuses and games given, in a pocket if one is given,
    /// whose name or id has the mask.
    /// </summary>
    internal class BLFindTournamentsArgs : ITransportable
    {
        private readonly IReadOnlyList<BLBaseGUID> tournamentTypeIds;
        private readonly string mask;
        private readonly IReadOnlyList<TournamentStatus> tournamentStatuses;
        private readonly BLTournamentStatuses allTourneyStatuses;
        private readonly IReadOnlyList<string> gameNames;
        private readonly BLBaseGUID pocketId;

        public BLFindTournamentsArgs(IReadOnlyList<BLBaseGUID> tournamentTypeIds, string mask, IReadOnlyList<TournamentStatus> tournamentStatuses,
            BLTournamentStatuses allTourneyStatuses, IReadOnlyList<string> gameNames, BLBaseGUID pocketId)
        {
            this.tournamentTypeIds = tournamentTypeIds;
            this.mask = mask;
            this.tournamentStatuses = tournamentStatuses;
            this.allTourneyStatuses = allTourneyStatuses;
            this.gameNames = gameNames;
            this.pocketId = pocketId;
        }

        public object GetTransport()
        {
            // The converter needs every server status so each chosen TournamentStatus can be
            // turned into its server id; two selected statuses, for example, yield a two-element
            // status array.
            var statusConverter = new TournamentStatusEnumConverter(allTourneyStatuses);
            // tournamentTypeIds and tournamentStatuses are enumerated without a null check, so
            // both must be non-null, and empty lists give empty arrays; only gameNames may be
            // null, and it then goes out as a null array.
            return new TFindTournamentsArgs
            {
                tourneyType = tournamentTypeIds.Select(TLConverter.PrepareGuid).ToArray(),
                mask = mask,
                status = tournamentStatuses.Select(status => TLConverter.PrepareGuid(statusConverter.CreateId(status))).ToArray(),
                gameName = gameNames?.ToArray(),
                pocket = TLConverter.PrepareGuid(pocketId)
            };
        }
    }
}
