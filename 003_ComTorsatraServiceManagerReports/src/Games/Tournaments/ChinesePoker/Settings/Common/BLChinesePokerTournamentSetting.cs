using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common
{
    /// <summary>
    /// A Chinese poker tournament setting: a poker tournament setting with the fantasy type its game
    /// is played with.
    /// </summary>
    internal class BLChinesePokerTournamentSetting : BLTournamentSetting
    {
        public BLChinesePokerTournamentSetting(TourneyTypes tourneyType, IServer server)
            : base(tourneyType, server)
        {
        }

        /// <summary>
        /// The fantasy type (a DYID_OFC_FANTASY_TYPE item).
        /// </summary>
        public BLBaseGUID FantasyType { get; set; }
    }
}
