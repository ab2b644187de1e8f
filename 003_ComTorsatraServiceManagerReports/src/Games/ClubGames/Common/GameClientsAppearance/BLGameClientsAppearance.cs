using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesFilterAppearance;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesInListHighlighting;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.HighlightWindfallTiles;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance
{
    /// <summary>
    /// The game clients' appearance the editor sets: the games list highlighting (with the
    /// defaults the clients show while it is off), the games filter's tag icons and the windfall
    /// tiles' images; and the table and tournament attributes the clients know.
    /// </summary>
    internal class BLGameClientsAppearance : ITransportable<TGameClientsAppearance>
    {
        private readonly BLBaseGUID guid;

        private BLGameClientsAppearance(TGameClientsAppearance transport, IServer server)
        {
            guid = transport.guid.GetBaseGUID();
            var clientTypes = SessionDataCache.Instance[server].Constants.GameClientAppearanceTypes;
            GamesInListHighlighting = transport.gamesInListHighlighting == null
                ? new BLGameClientGamesInListHighlighting(clientTypes)
                : new BLGameClientGamesInListHighlighting(transport.gamesInListHighlighting, clientTypes, server);
            DefaultGamesInListHighlighting = transport.defaultGamesInListHighlighting == null
                ? new BLGameClientGamesInListHighlighting(clientTypes)
                : new BLGameClientGamesInListHighlighting(transport.defaultGamesInListHighlighting, clientTypes, server);
            GamesFilterAppearance = new BLGameClientGamesFilterAppearance(transport.gamesFilterAppearance ?? new TGameClientGamesFilterAppearance(), clientTypes, server);
            WindfallTilesHighlighting = transport.windfallTilesHighlighting == null
                ? new BLGameClientWindfallTilesHighlighting(clientTypes)
                : new BLGameClientWindfallTilesHighlighting(transport.windfallTilesHighlighting, clientTypes, server);
            TableAttributes = transport.tableAttributes ?? new string[0];
            TournamentAttributes = transport.tournamentAttributes ?? new string[0];
        }

        public BLGameClientGamesInListHighlighting GamesInListHighlighting { get; }

        /// <summary>
        /// What the clients show while the games list highlighting is off; not edited.
        /// </summary>
        public BLGameClientGamesInListHighlighting DefaultGamesInListHighlighting { get; }

        public BLGameClientGamesFilterAppearance GamesFilterAppearance { get; }

        public BLGameClientWindfallTilesHighlighting WindfallTilesHighlighting { get; }

        public IReadOnlyList<string> TableAttributes { get; }

        public IReadOnlyList<string> TournamentAttributes { get; }

        /// <summary>
        /// The edited sections; the defaults and the attributes are the server's and not sent.
        /// </summary>
        public TGameClientsAppearance CreateTransport()
        {
            return new TGameClientsAppearance
            {
                guid = guid.PrepareGuid(),
                gamesInListHighlighting = GamesInListHighlighting.CreateTransport(),
                gamesFilterAppearance = GamesFilterAppearance.CreateTransport(),
                windfallTilesHighlighting = WindfallTilesHighlighting.CreateTransport()
            };
        }
    }
}
