using System;
using System.Diagnostics;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions
{
    /// <summary>
    /// The base of the row actions that open a casino game session's round history, a web page
    /// of the session's server found by the game's name and the session's id.
    /// </summary>
    internal abstract class BaseViewDetailedCasinoGameSessionHistory : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "View detailed history (Web)";
        }

        /// <summary>
        /// Opens the round history of the session in the default browser.
        /// </summary>
        public static void Execute(string gameName, BLBaseGUID gameSessionId, IServer server)
        {
            Process.Start(GetHistoryUri(gameName, gameSessionId, server).AbsoluteUri);
        }

        /// <summary>
        /// The address of the round history: the game's history page under the server's URL,
        /// with the session's id.
        /// </summary>
        public static Uri GetHistoryUri(string gameName, BLBaseGUID gameSessionId, IServer server)
        {
            var path = "game-history/" + Uri.EscapeDataString(gameName) + "?session=" + Uri.EscapeDataString(gameSessionId.Value);
            return new Uri(new Uri(server.Url.TrimEnd('/') + "/"), path);
        }
    }
}
