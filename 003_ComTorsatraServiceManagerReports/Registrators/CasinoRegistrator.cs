using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.PlayersChat.Advertisements;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;

namespace Com.Torsatra.ServiceManager.Reports.Registrators
{
    /// <summary>
    /// Registers the Games/Casino area. In the Server Explorer the "Casino" folder: the game
    /// session history (with the detailed round history), the simulator strategies' and the bots'
    /// slot machine sessions (each with its round history: no Strategy or Bot Explorer is in the
    /// code), the jackpots (with enable, disable and
    /// adjustment, and the creation of bad-beat, bounty and tournament jackpots), the remote games
    /// and the chat advertisements (each with its edit row action), and the tree
    /// actions for chat advertisements, slot reservation and timeouts and external games. In the
    /// Player Explorer: the player's casino game sessions.
    /// </summary>
    internal static class CasinoRegistrator
    {
        public static void Register()
        {
            var casino = new BLReportNode("Casino");
            casino.TreeActionTypes.Add(typeof(AddAdvertisementsAction));
            casino.TreeActionTypes.Add(typeof(EditReserveAndTimeoutSettingsAction));
            casino.TreeActionTypes.Add(typeof(CreateExternalGameAction));
            var sessions = new BLReportNode("Game sessions", typeof(BLGameSessionForServer), typeof(CasinoGameSessionReportFilter));
            sessions.RowActionTypes.Add(typeof(ViewDetailedCasinoGameSessionHistoryAction));
            casino.Children.Add(sessions);
            var strategySessions = new BLReportNode("Simulator strategy sessions", typeof(BLBotSlotMachineSession), typeof(StrategySlotMachineSessionReportFilter));
            strategySessions.RowActionTypes.Add(typeof(ViewDetailedStrategyCasinoGameSessionHistoryAction));
            casino.Children.Add(strategySessions);
            var botSessions = new BLReportNode("Bot sessions", typeof(BLBotSlotMachineSession), typeof(BotSlotMachineSessionReportFilter));
            botSessions.RowActionTypes.Add(typeof(ViewDetailedBotCasinoGameSessionHistoryAction));
            casino.Children.Add(botSessions);
            var jackpots = new BLReportNode("Jackpots", typeof(JackpotReport), typeof(JackpotReportFilter));
            jackpots.TreeActionTypes.Add(typeof(CreateBadBeatJackpotAction));
            jackpots.TreeActionTypes.Add(typeof(CreateBountryJackpotAction));
            jackpots.TreeActionTypes.Add(typeof(CreateTournamentJackpotAction));
            jackpots.RowActionTypes.Add(typeof(EnableJackpotAction));
            jackpots.RowActionTypes.Add(typeof(DisableJackpotAction));
            jackpots.RowActionTypes.Add(typeof(JackpotAdjustmentAction));
            jackpots.RowActionTypes.Add(typeof(EditJackpotInfoAction));
            casino.Children.Add(jackpots);
            var remoteGames = new BLReportNode("Remote games", typeof(RemoteGameReport), typeof(RemoteGameReportFilter));
            remoteGames.RowActionTypes.Add(typeof(EditRemoteGameAction));
            remoteGames.RowActionTypes.Add(typeof(EditGameSettingsAction));
            casino.Children.Add(remoteGames);
            var advertisements = new BLReportNode("Chat advertisements", typeof(AdvertisementReport), typeof(AdvertisementReportFilter));
            advertisements.RowActionTypes.Add(typeof(EditAdvertisementAction));
            casino.Children.Add(advertisements);
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, casino);

            var playerSessions = new BLReportNode("Casino game sessions", typeof(BLGameSessionForPlayer), typeof(PlayerCasinoGameSessionReportFilter));
            playerSessions.RowActionTypes.Add(typeof(ViewDetailedPlayerCasinoGameSessionHistoryAction));
            ReportNodesManager.Instance.RegisterNode(PlayerExplorer.NAME, playerSessions);
        }
    }
}
