using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries
{
    /// <summary>
    /// Reads and stores the poker satellite series of a server, each with its tournament settings.
    /// </summary>
    internal class SatelliteSeriesRepository : BaseRepository
    {
        public SatelliteSeriesRepository(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// The series with the id; not loaded when the server has none.
        /// </summary>
        public async Task<CallResult<TPokerTournamentSeries>> Get(BLBaseGUID seriesId)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_POKER_TOURNAMENT_SERIES, server, new object[] { seriesId });
            return result.IsLoaded && result.Objects.FirstOrDefault() is TPokerTournamentSeries series
                ? new CallResult<TPokerTournamentSeries>(series)
                : CallResult<TPokerTournamentSeries>.Empty;
        }

        /// <summary>
        /// Stores a new or changed series; the stored one (with the ids of the series and its
        /// settings) when the server took it, otherwise null.
        /// </summary>
        public async Task<TPokerTournamentSeries> Save(TPokerTournamentSeries series)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SAVE_POKER_TOURNAMENT_SERIES, server, new object[] { series });
            return result.IsLoaded ? result.ChangedObjects.FirstOrDefault() as TPokerTournamentSeries : null;
        }
    }
}
