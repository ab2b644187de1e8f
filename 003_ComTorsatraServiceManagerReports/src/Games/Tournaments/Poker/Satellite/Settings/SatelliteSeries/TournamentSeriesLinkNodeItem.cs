/*
 * A list item that wraps one series link for the satellite series form. The up and down ticket
 * settings read and write straight through to the wrapped link. IsDeleted lives only on the item,
 * so a deleted link is still held and can still be listed.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries
{
    /// <summary>
    /// A node of the series form's tree: one link of the series, struck through once deleted.
    /// </summary>
    internal class TournamentSeriesLinkNodeItem
    {
        public TournamentSeriesLinkNodeItem(BLTournamentSeriesLink tournamentSeriesLink)
        {
            TournamentSeriesLink = tournamentSeriesLink;
        }

        public BLTournamentSeriesLink TournamentSeriesLink { get; }

        public bool IsDeleted { get; set; }

        /// <summary>
        /// This is read only and is always the wrapped link's own setting.
        /// </summary>
        public BLBaseTournamentSetting CurrentTournamentSetting => TournamentSeriesLink.CurrentTournamentSetting;

        public BLBaseTournamentSetting UpTournamentSetting
        {
            get => TournamentSeriesLink.UpTournamentSetting;
            set => TournamentSeriesLink.UpTournamentSetting = value;
        }

        public BLBaseTournamentSetting DownTournamentSetting
        {
            get => TournamentSeriesLink.DownTournamentSetting;
            set => TournamentSeriesLink.DownTournamentSetting = value;
        }
    }
}
