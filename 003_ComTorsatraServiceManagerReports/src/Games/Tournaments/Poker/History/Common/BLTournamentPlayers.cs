using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base.Property;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.SessionStatistics;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common
{
    /// <summary>
    /// A row of the tournament players report: one player's entry in a poker tournament.
    /// </summary>
    [ClassVersion("1.0")]
    internal class BLTournamentPlayers : BLBaseTournamentPlayers
    {
        protected BLTournamentPlayers()
        {
        }

        protected BLTournamentPlayers(TTournamentPlayer obj, IServer server)
            : base(obj, server)
        {
        }
    }

    /// <summary>
    /// The tournament players' statistics are shown as session statistics are: their values in
    /// the cell, a row per statistic in its tooltip.
    /// </summary>
    internal class BLTournamentPlayersPropertiesDescriptor : ReportObjectPropertiesDescriptor<BLTournamentPlayers>
    {
        public override void Configure()
        {
            WithProperty(row => row.Statistics, new SessionStatisticsPropertyDescriptor());
        }
    }
}
