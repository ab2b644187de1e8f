using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions
{
    /// <summary>
    /// One slot machine session played by a simulator strategy or a bot.
    /// </summary>
    [Serializable]
    internal class BLBotSlotMachineSession : BLReportBase
    {
        protected BLBotSlotMachineSession()
        {
        }

        protected BLBotSlotMachineSession(TBotSlotMachineSession session, IServer server)
            : base(session, server)
        {
            GameName = session.gameName;
            GameSessionId = session.gameSessionId.GetBaseGUID();
            ShowRoundsHistory = session.showRoundsHistory;
        }

        /// <summary>
        /// The game's name, by which its round history is found.
        /// </summary>
        [CommonCategory]
        [DisplayText("Game")]
        public string GameName { get; }

        /// <summary>
        /// The game session the bot played, by which its round history is found.
        /// </summary>
        [CommonCategory]
        [DisplayText("Session ID")]
        public BLBaseGUID GameSessionId { get; }

        /// <summary>
        /// Whether the game keeps a round history that can be opened.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool ShowRoundsHistory { get; }

        public override string GetCaption()
        {
            return "Bot game session";
        }
    }
}
