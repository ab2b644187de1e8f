// Stands in for the operator's game server: the poker satellite series of the Games/Tournaments/Poker area.
using System;
using System.Linq;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    public partial class GameServer
    {
        private const string SATELLITE_SERIES = "satelliteSeries";

        /// <summary>
        /// Answers the satellite series: a series is kept in "satelliteSeries" (data/satellite.json),
        /// its settings among the tournament settings, marked with the series' id.
        /// </summary>
        private void AnswerSatellite()
        {
            methods.Add(MethodIdCM.GET_POKER_TOURNAMENT_SERIES.Name, args => GetSeries((TGuid)args[0]));
            methods.Add(MethodIdCM.SAVE_POKER_TOURNAMENT_SERIES.Name, args => SaveSeries((TPokerTournamentSeries)args[0]));
        }

        /// <summary>
        /// The series with its settings as they are kept now (they may have been changed on their own).
        /// </summary>
        private ServerCallReply GetSeries(TGuid seriesId)
        {
            var series = store.Get<TPokerTournamentSeries>(SATELLITE_SERIES, seriesId);
            if (series == null)
            {
                return Refuse("NOT_FOUND");
            }

            foreach (var link in series.links ?? new TTournamentSeriesLink[0])
            {
                link.setting = store.Get<TTournamentSetting>(TOURNAMENT_SETTINGS, link.setting?.guid) ?? link.setting;
            }

            return new ServerCallReply(new object[] { series });
        }

        /// <summary>
        /// Keeps the series: each setting is kept with the series' id (a new one as virgin), but a
        /// running (active) setting stays as it was kept; the deleted settings are removed. An
        /// unknown series is refused.
        /// </summary>
        private ServerCallReply SaveSeries(TPokerTournamentSeries series)
        {
            if (series.guid != null && store.Get<TPokerTournamentSeries>(SATELLITE_SERIES, series.guid) == null)
            {
                return Refuse("NOT_FOUND");
            }

            series.guid = series.guid ?? new TGuid { value = Guid.NewGuid().ToString() };
            foreach (var link in series.links ?? new TTournamentSeriesLink[0])
            {
                var kept = link.setting.guid == null ? null : store.Get<TTournamentSetting>(TOURNAMENT_SETTINGS, link.setting.guid);
                if (kept?.status?.value == SETTING_STATUS_ACTIVE)
                {
                    link.setting = kept;
                    continue;
                }

                link.setting.seriesId = series.guid;
                link.setting.status = link.setting.status ?? new TGuid { value = SETTING_STATUS_VIRGIN };
                link.setting = store.Save(TOURNAMENT_SETTINGS, link.setting);
            }

            foreach (var settingId in series.deletedSettingIds ?? new TGuid[0])
            {
                store.Delete(TOURNAMENT_SETTINGS, settingId);
            }

            series.deletedSettingIds = null;
            return new ServerCallReply(changedObjects: new object[] { store.Save(SATELLITE_SERIES, series) });
        }
    }
}
