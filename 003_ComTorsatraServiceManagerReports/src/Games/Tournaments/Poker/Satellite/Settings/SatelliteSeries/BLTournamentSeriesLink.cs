using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries
{
    /// <summary>
    /// One tournament setting of a satellite series with the settings it pays tickets to: up (a
    /// dearer one) and down (a cheaper one); null for none.
    /// </summary>
    internal class BLTournamentSeriesLink
    {
        public BLTournamentSeriesLink(BLBaseTournamentSetting currentTournamentSetting)
        {
            CurrentTournamentSetting = currentTournamentSetting;
        }

        public BLBaseTournamentSetting CurrentTournamentSetting { get; set; }

        public BLBaseTournamentSetting UpTournamentSetting { get; set; }

        public BLBaseTournamentSetting DownTournamentSetting { get; set; }

        /// <summary>
        /// The ticket-up setting the link was stored with; null for a new link.
        /// </summary>
        public BLBaseTournamentSetting StoredUpTournamentSetting { get; set; }
    }
}
