using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings
{
    /// <summary>
    /// Opens the editor of one kind of tournament setting.
    /// </summary>
    internal interface ITournamentSettingActionLogic
    {
        void Edit(TournamentType tournamentType, string tournamentSettingStatus, BLBaseGUID tournamentSettingId);

        void View(TournamentType tournamentType, string tournamentSettingStatus, BLBaseGUID tournamentSettingId);

        /// <summary>
        /// Opens the setting with the id for editing or for viewing only.
        /// </summary>
        void Open(BLBaseGUID tournamentSettingId, bool editable);
    }
}
