// Stands in for the operator's game server: the live (offline) tournament settings list of the Games/Tournaments/Poker area.
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    public partial class GameServer
    {
        private const string TOURNEY_TYPE_LIVE = "tourney-type-live";

        /// <summary>
        /// Answers the live tournaments list: the live settings the Tournaments area keeps (read and
        /// saved there through GET_ and SAVE_TOURNAMENT_SETTING) that match the filter's name and
        /// statuses, under the name the editor gave them.
        /// </summary>
        private void AnswerLiveTournaments()
        {
            reports.Add(typeof(TLiveTournamentSettingsFilter), filter => ListLiveTournamentSettings((TLiveTournamentSettingsFilter)filter));
        }

        private IReadOnlyList<object> ListLiveTournamentSettings(TLiveTournamentSettingsFilter filter)
        {
            return store.List<TTournamentSetting>(TOURNAMENT_SETTINGS, new { filter.name, filter.status })
                .Where(setting => setting.tourneyType?.value == TOURNEY_TYPE_LIVE)
                .Select(setting => new TBaseTournamentSettingListItem
                {
                    guid = setting.guid,
                    name = setting.name,
                    status = setting.status,
                    seriesId = setting.seriesId
                })
                .ToList<object>();
        }
    }
}
