/*
 * Base row of a tournament settings list, filled from a list item transport: the name, the status
 * resolved through the server's DYID_TOURNAMENT_SETTING_STATUS type list, a satellite flag and the
 * tournament type the caller passes in. The parameterless constructor lets subclasses fill the
 * protected setters themselves.
 */
using System.ComponentModel;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.Report
{
    /// <summary>
    /// A row of a tournament settings list: the setting's name, status, game family and whether it
    /// belongs to a satellite series.
    /// </summary>
    internal abstract class BLBaseTournamentSettingReport : BLReportBase
    {
        protected BLBaseTournamentSettingReport()
        {
        }

        protected BLBaseTournamentSettingReport(TBaseTournamentSettingListItem transport, TournamentType tournamentType, IServer server)
            : base(transport, server)
        {
            Name = transport.name;
            Status = TLConverter.GetTypesSelector("DYID_TOURNAMENT_SETTING_STATUS", server, transport.status);
            // A setting counts as part of a satellite series whenever its series id carries a
            // value; a missing seriesId, or one whose value is null, gives false.
            IsSatelliteTournament = transport.seriesId?.value != null;
            TournamentType = tournamentType;
        }

        [DisplayName("Name")]
        public string Name { get; protected set; }

        [DisplayName("Status")]
        public TypesSelector Status { get; protected set; }

        [Browsable(false)]
        public bool IsSatelliteTournament { get; protected set; }

        [Browsable(false)]
        public TournamentType TournamentType { get; protected set; }
    }
}
