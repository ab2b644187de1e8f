/*
 * Chat-message action for windfall tables that reuses the tournament table chat action and only
 * supplies its own permission text.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.SendChatMessage;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Windfall.TablesHistory;

internal class SendChatMessageWindfallTableAction : SendChatMessageTournamentTableAction
{
    protected override string Permission => "Send message to windfall tables chat (Windfall Explorer)";
}
