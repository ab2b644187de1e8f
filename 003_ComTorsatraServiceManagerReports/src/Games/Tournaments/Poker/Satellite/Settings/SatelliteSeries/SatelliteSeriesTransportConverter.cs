/*
 * Converts a poker satellite series between its business object and its transport. When reading,
 * every link's setting is built first so that each link's up and down indices can point anywhere
 * in the list, including at later links. When writing, the indices are found by looking up each
 * linked setting among the settings of all links, and -1 stands for none. After a save,
 * SetStoredIds copies the server's ids back by position, relying on the links keeping their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries
{
    /// <summary>
    /// Builds a satellite series from the server's transport of it and back: the links name their
    /// ticket-up and ticket-down settings by their place among the series' links.
    /// </summary>
    internal static class SatelliteSeriesTransportConverter
    {
        public static BLPokerTournamentSeries Create(TPokerTournamentSeries transport, IServer server)
        {
            // The pocket is parsed by enum name from the transport value; a missing value gives
            // null, and a name the enum lacks makes Enum.Parse throw.
            var pocket = transport.pocket?.value == null ? (PocketType?)null : (PocketType)Enum.Parse(typeof(PocketType), transport.pocket.value);
            var series = new BLPokerTournamentSeries(transport.walletType.GetBaseGUID(), pocket)
            {
                Guid = transport.guid.GetBaseGUID(),
                Name = transport.name ?? string.Empty,
                EnableSeries = transport.enableSeries
            };
            // Null links give a series with no links.
            var transportLinks = transport.links ?? new TTournamentSeriesLink[0];
            var statuses = SessionDataCache.Instance[server].Constants.TourneySettingsStatuses;
            // All settings are built before the loop, so an index may refer to any link.
            var settings = transportLinks.Select(link => CreateSetting(link.setting, server, statuses)).ToList();
            for (var i = 0; i < transportLinks.Length; i++)
            {
                // The up setting is kept twice: as the current value and as the value read from
                // the server.
                var up = GetSetting(settings, transportLinks[i].ticketUpLink);
                series.AddTournamentLink(new BLTournamentSeriesLink(settings[i])
                {
                    UpTournamentSetting = up,
                    StoredUpTournamentSetting = up,
                    DownTournamentSetting = GetSetting(settings, transportLinks[i].ticketDownLink)
                });
            }

            return series;
        }

        private static BLBaseTournamentSetting GetSetting(IReadOnlyList<BLBaseTournamentSetting> settings, int index)
        {
            // Any index out of range, including -1 for none, gives null: with three settings,
            // index 3 returns null.
            return index >= 0 && index < settings.Count ? settings[index] : null;
        }

        private static BLBaseTournamentSetting CreateSetting(TTournamentSetting transport, IServer server, BLTourneySettingsStatuses statuses)
        {
            BLBaseTournamentSetting setting = new BLPokerTournamentSettings(transport, server);
            setting.Status = GetStatus(transport.status.GetBaseGUID(), statuses);
            return setting;
        }

        /// <summary>
        /// The status of a stored setting; an active one is open. Null for none or one unknown.
        /// </summary>
        public static TourneySettingStatus? GetStatus(BLBaseGUID status, BLTourneySettingsStatuses statuses)
        {
            if (status == null)
            {
                return null;
            }

            // The server's active status maps to Opened; only the three known ids are recognised.
            if (status.Equals(statuses.Virgin))
            {
                return TourneySettingStatus.Virgin;
            }

            if (status.Equals(statuses.Active))
            {
                return TourneySettingStatus.Opened;
            }

            return status.Equals(statuses.Closed) ? TourneySettingStatus.Closed : (TourneySettingStatus?)null;
        }

        public static TPokerTournamentSeries CreateTransport(BLPokerTournamentSeries series)
        {
            // Lists the settings in link order for IndexOf: if a link's up setting is the second
            // link's setting, ticketUpLink is 1. A linked setting that belongs to no link yields
            // -1, the same as none.
            var settings = series.Links.Select(link => link.CurrentTournamentSetting).ToList();
            return new TPokerTournamentSeries
            {
                guid = TLConverter.PrepareGuid(series.Guid),
                name = series.Name,
                enableSeries = series.EnableSeries,
                walletType = TLConverter.PrepareGuid(series.GetWalletId()),
                pocket = series.GetPocketType() == null ? null : new TGuid { value = series.GetPocketType().Value.ToString() },
                links = series.Links.Select(link => new TTournamentSeriesLink
                {
                    setting = CreateTransport(link.CurrentTournamentSetting),
                    ticketUpLink = link.UpTournamentSetting == null ? -1 : settings.IndexOf(link.UpTournamentSetting),
                    ticketDownLink = link.DownTournamentSetting == null ? -1 : settings.IndexOf(link.DownTournamentSetting)
                }).ToArray(),
                deletedSettingIds = series.DeletedLinks.Select(link => TLConverter.PrepareGuid(link.CurrentTournamentSetting.Guid)).ToArray()
            };
        }

        private static TTournamentSetting CreateTransport(BLBaseTournamentSetting setting)
        {
            // Only a BLTournamentSetting can produce a transport; any other kind of setting stops
            // the whole conversion with an exception.
            if (!(setting is BLTournamentSetting tournamentSetting))
            {
                throw new TorsatraException("The series can't store the tournament: " + setting.Name);
            }

            return tournamentSetting.CreateTransport();
        }

        /// <summary>
        /// The ids the server gave the series and its settings (in the order of the links).
        /// </summary>
        public static void SetStoredIds(BLPokerTournamentSeries series, TPokerTournamentSeries stored)
        {
            series.Guid = stored.guid.GetBaseGUID();
            var storedLinks = stored.links ?? new TTournamentSeriesLink[0];
            // Pairs links by position and stops at the shorter list, so it relies on the server
            // returning the links in the order they were sent.
            for (var i = 0; i < series.Links.Count && i < storedLinks.Length; i++)
            {
                var setting = series.Links[i].CurrentTournamentSetting;
                // A stored link without a setting leaves that setting's Guid null.
                setting.Guid = storedLinks[i].setting?.guid.GetBaseGUID();
                // Every paired setting takes the series Guid assigned just above.
                setting.SeriesId = series.Guid;
            }
        }
    }
}
