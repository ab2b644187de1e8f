using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common.Games
{
    /// <summary>
    /// A poker game: a club game of the Poker family with its betting structure (limit, pot limit,
    /// no limit) and the options of the games config it has (such as a required ante).
    /// </summary>
    public class BLPokerGame : BLBaseClubGame
    {
        public BLPokerGame(string name, string caption, BLBaseGUID gameType, BLBaseGUID wallet, int minSeats, int maxSeats,
            BLBaseGUID pokerGameType, IReadOnlyList<BLBaseGUID> options)
            : base(name, caption, gameType, GameMetaType.Poker, wallet, minSeats, maxSeats)
        {
            PokerGameType = pokerGameType;
            Options = options;
        }

        public BLBaseGUID PokerGameType { get; }

        public IReadOnlyList<BLBaseGUID> Options { get; }
    }
}
