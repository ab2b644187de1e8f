/*
 * Base for tournaments returned by a search: holds the tournament's id, the server it came from
 * and its caption data, and exposes name, type and total cost from that caption. Subclasses set
 * StartingStack and reach the server's constants and dictionaries through the session cache.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.CaptionData;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Search.Common
{
    /// <summary>
    /// A tournament a search found: its id, server and what it is called by.
    /// </summary>
    internal abstract class BaseFoundTournament
    {
        protected BaseFoundTournament(BLBaseGUID guid, TournamentCaptionData captionData, IServer server)
        {
            Guid = guid;
            CaptionData = captionData;
            Server = server;
        }

        public BLBaseGUID Guid { get; }

        public IServer Server { get; }

        public BaseCaptionData CaptionData { get; }

        public string Name => CaptionData.Name;

        /// <summary>
        /// The cast holds because the only constructor takes a TournamentCaptionData, so
        /// CaptionData is always of that type.
        /// </summary>
        public TourneyTypes? TourneyType => ((TournamentCaptionData)CaptionData).TourneyType;

        public Money TotalCost => ((TournamentCaptionData)CaptionData).TotalCost;

        /// <summary>
        /// The chips a player starts with.
        /// </summary>
        public decimal StartingStack { get; protected set; }

        /// <summary>
        /// Looked up in the session cache for this tournament's server on every access, not stored.
        /// </summary>
        protected BLConstants Constants => SessionDataCache.Instance[Server].Constants;

        protected ServerDictionaries ServerDictionaries => SessionDataCache.Instance[Server].Dictionaries;
    }
}
