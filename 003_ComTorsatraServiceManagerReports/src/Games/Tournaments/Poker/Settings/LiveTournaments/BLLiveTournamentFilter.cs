/*
 * Reuses the Sit'n'Go filter's name and status fields for the live tournament settings list; only
 * the type of transport object sent to the server differs.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Sit_N_Go;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments
{
    /// <summary>
    /// Filter of the live tournament settings list: a name mask and the settings' statuses.
    /// </summary>
    [Serializable]
    [Paging]
    internal class BLLiveTournamentFilter : BLSitNGoFilter
    {
        public BLLiveTournamentFilter(IServer server) : base(server)
        {
        }

        /// <summary>
        /// This is the deserialization constructor; the base restores the name and status fields.
        /// </summary>
        protected BLLiveTournamentFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        protected BLLiveTournamentFilter()
        {
        }

        /// <summary>
        /// The base class's GetTransport calls this method, so the name and statuses are written
        /// into a TLiveTournamentSettingsFilter rather than a plain Sit'n'Go filter.
        /// </summary>
        protected override TSitNGoSettingsFilter CreateTransport()
        {
            return new TLiveTournamentSettingsFilter();
        }
    }
}
