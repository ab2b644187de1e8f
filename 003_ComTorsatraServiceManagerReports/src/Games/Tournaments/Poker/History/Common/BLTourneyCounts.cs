/*
 * Copies the three tournament counts (regular, sit-and-go and windfall) out of a TTourneyCounts
 * transport into read-only values. The constructor is protected, so instances come only from
 * derived types.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common
{
    internal class BLTourneyCounts
    {
        private readonly int regularTourneyCount;

        private readonly int sitNGoTourneyCount;

        private readonly int windfallCount;

        /// <summary>
        /// Copies the values once. The transport object is not kept after construction.
        /// </summary>
        protected BLTourneyCounts(TTourneyCounts transport, IServer server)
        {
            regularTourneyCount = transport.regularTourneyCount;
            sitNGoTourneyCount = transport.sitandgoTourneyCount;
            windfallCount = transport.windfallCount;
        }

        public int RegularTourneyCount => regularTourneyCount;

        public int SitNGoTourneyCount => sitNGoTourneyCount;

        public int WindfallCount => windfallCount;
    }
}
