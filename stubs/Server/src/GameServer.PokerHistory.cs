// Stands in for the operator's game server: the poker tournaments history (windfall tables and their chats) and the players' summaries.
using System;
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.TransportLayer;

using Newtonsoft.Json.Linq;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    public partial class GameServer
    {
        private const string WINDFALL_TABLES = "windfallTables";

        private const string TABLE_CHAT_MESSAGES = "tableChatMessages";

        private const string TOURNAMENT_PLAYERS = "tournamentPlayers";

        /// <summary>
        /// Answers the poker tournaments history: the tournaments' players of "tournamentPlayers"
        /// and the windfall tables of "windfallTables" by their filters, a chat message sent to
        /// tables (kept in "tableChatMessages"), and the summaries of the players of "players".
        /// </summary>
        private void AnswerPokerHistory()
        {
            reports.Add(typeof(TTournamentPlayersFilter), filter => ListTournamentPlayers((TTournamentPlayersFilter)filter));
            reports.Add(typeof(TPokerTournamentTableFilter), filter => ListTournamentTables(WINDFALL_TABLES, (TPokerTournamentTableFilter)filter));
            methods.Add(MethodIdCM.SEND_TOURNAMENT_TABLES_CHAT_MESSAGE.Name, args => SendTablesChatMessage((TGuid[])args[0], (string)args[1]));
            reports.Add(typeof(TPlayerSummaryInfoFilter), filter => ListPlayerSummaries((TPlayerSummaryInfoFilter)filter));
        }

        /// <summary>
        /// The entries of the tournaments (all for none) that match every condition set: site,
        /// player by login, nickname or short ID, status, IP address, device, HUD and the fraud
        /// marks (ban, CAPTCHA result, third-party software; a player asked no CAPTCHA passes its
        /// results); of the statistics only those asked for come back.
        /// </summary>
        private IReadOnlyList<object> ListTournamentPlayers(TTournamentPlayersFilter filter)
        {
            var fraud = filter.fraudFilter ?? new TFraudFilter();
            return store.List<TTournamentPlayer>(TOURNAMENT_PLAYERS, null)
                .Where(row => AnyOf(row.tournamentId, filter.tournamentGuids) && AnyOf(row.status, filter.status))
                .Where(row => filter.faces == null || filter.faces.Length == 0 || filter.faces.Contains(row.playerFace))
                .Where(row => LoginMatches(row.user?.account, filter.login) && LoginMatches(row.user?.nickname, filter.nickname)
                              && LoginMatches(row.user?.shortId?.ToString(), filter.shortId))
                .Where(row => filter.ipAddress == null || (row.ipAddresses ?? new string[0]).Contains(filter.ipAddress))
                .Where(row => filter.loginDeviceGuids == null
                              || filter.loginDeviceGuids.Any(device => (row.loginDeviceIds ?? new string[0]).Contains(device.value)))
                .Where(row => !filter.hud || row.hud)
                .Where(row => fraud.banned == null || fraud.banned == (row.banInfo != null))
                .Where(row => row.captcha == null || AnyOf(row.captcha.result, fraud.captchaResults))
                .Where(row => fraud.thirdPartySoft == null || (row.thirdPartySoft ?? new TGuid[0]).Any(soft => AnyOf(soft, fraud.thirdPartySoft)))
                .Select(row =>
                {
                    row.statisticsList = row.statisticsList == null || filter.statistics == null || filter.statistics.Length == 0
                        ? null
                        : new TSessionStatisticsList
                        {
                            gameStyle = row.statisticsList.gameStyle,
                            items = (row.statisticsList.items ?? new TSessionStatistics[0]).Where(item => filter.statistics.Contains(item.name)).ToArray()
                        };
                    return (object)row;
                })
                .ToList();
        }

        /// <summary>
        /// The tables opened in the period, where the hand was played and where a player of the
        /// nickname, login or short ID sat (the row's "hands" and "players" the stand-in keeps).
        /// </summary>
        private IReadOnlyList<object> ListTournamentTables(string table, TPokerTournamentTableFilter filter)
        {
            return store.Rows(table)
                .Where(row => InPeriod(row["startDate"]?["value"]?.ToObject<DateTime?>(), filter.period))
                .Where(row => string.IsNullOrEmpty(filter.hand) || (row["handIds"] ?? new JArray()).Any(hand => (string)hand == filter.hand))
                .Where(row => filter.playerNickname == null && filter.playerLogin == null && filter.playerShortId == null
                              || (row["players"] ?? new JArray()).Select(player => player.ToObject<TPlayer>()).Any(player =>
                                  HasText(player.nickname, filter.playerNickname) && HasText(player.account, filter.playerLogin)
                                  && (filter.playerShortId == null || player.shortId == filter.playerShortId)))
                .Select(row => (object)row.ToObject<TPokerTournamentTable>())
                .ToList();
        }

        private static bool InPeriod(DateTime? date, TDateTimeRange period)
        {
            return period == null || date == null || (period.from == null || date >= period.from) && (period.to == null || date <= period.to);
        }

        /// <summary>
        /// Refuses a blank message, no tables, or a table the store does not know (then nothing is
        /// sent); else keeps the message once per table.
        /// </summary>
        private ServerCallReply SendTablesChatMessage(TGuid[] tables, string message)
        {
            if (string.IsNullOrWhiteSpace(message) || tables == null || tables.Length == 0)
            {
                return Refuse("EMPTY_MESSAGE_OR_TABLES");
            }

            if (tables.Any(guid => store.Get<TPokerTournamentTable>(WINDFALL_TABLES, guid) == null))
            {
                return Refuse("TABLE_NOT_FOUND");
            }

            foreach (var guid in tables)
            {
                store.Save(TABLE_CHAT_MESSAGES, new TTableChatMessage { table = guid, message = message, date = DateTime.Now });
            }

            return new ServerCallReply();
        }

        /// <summary>
        /// A row per player of "players" (those of the filter, or all): the player and the date his
        /// registration was completed, which the row holds as "registrationDate" (none when not).
        /// </summary>
        private IReadOnlyList<object> ListPlayerSummaries(TPlayerSummaryInfoFilter filter)
        {
            return store.Rows("players")
                .Where(row => AnyOf(row["guid"]?.ToObject<TGuid>(), filter.players))
                .Select(row => (object)new TPlayerSummaryInfo
                {
                    guid = row["guid"].ToObject<TGuid>(),
                    player = row.ToObject<TPlayer>(),
                    registrationDate = row["registrationDate"]?.ToObject<TDateTime>()
                })
                .ToList();
        }

        /// <summary>
        /// A chat message the stand-in keeps for each table it was sent to.
        /// </summary>
        private class TTableChatMessage : TBaseTransportObject
        {
            public TGuid table;

            public string message;

            public DateTime date;
        }
    }
}
