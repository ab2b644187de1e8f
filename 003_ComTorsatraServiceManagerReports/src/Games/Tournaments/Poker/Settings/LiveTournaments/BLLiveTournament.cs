/*
 * Represents one row of the live tournament settings list, built from the list's transport item;
 * the base class receives that item together with the poker tournament type and the server.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.Report;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments
{
    /// <summary>
    /// A row of the live tournament settings list: the setting's name and status.
    /// </summary>
    internal class BLLiveTournament : BLBaseTournamentSettingReport
    {
        public BLLiveTournament(TBaseTournamentSettingListItem transport, IServer server)
            : base(transport, TournamentType.Poker, server)
        {
        }

        protected BLLiveTournament()
        {
        }

        /// <summary>
        /// This is the caption of the list's rows.
        /// </summary>
        public override string GetCaption()
        {
            return "Live tournament";
        }

        /// <summary>
        /// Sets the property order: name first, then status.
        /// </summary>
        public override string[] GetOrderProperties()
        {
            return new[] { nameof(Name), nameof(Status) };
        }
    }
}
