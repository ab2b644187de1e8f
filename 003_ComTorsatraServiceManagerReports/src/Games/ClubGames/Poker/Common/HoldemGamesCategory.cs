using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Common
{
    /// <summary>
    /// The club game types that are hold'em games (those that have poker variants).
    /// </summary>
    public class HoldemGamesCategory
    {
        private readonly BLClubGameTypes clubGameTypes;

        public HoldemGamesCategory(BLClubGameTypes clubGameTypes)
        {
            this.clubGameTypes = clubGameTypes;
        }

        /// <summary>
        /// Whether the game type is a hold'em game.
        /// </summary>
        public bool Contains(BLBaseGUID gameType)
        {
            return gameType != null && gameType.Equals(clubGameTypes.TexasHoldem);
        }
    }
}
