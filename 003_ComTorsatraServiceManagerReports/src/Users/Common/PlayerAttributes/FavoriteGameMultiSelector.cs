using System;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.PlayerAttributes
{
    /// <summary>
    /// A filter field over the players' favorite games: each game is left out, or required to be
    /// (true) or not to be (false) a favorite of the players.
    /// </summary>
    [Serializable]
    public class FavoriteGameMultiSelector : PlayerAttributesMultiSelector
    {
        public const string FAVORITE_GAME_DICTIONARY_ID = "DYID_FAVORITE_GAME";

        public FavoriteGameMultiSelector(SelectorParameters parameters)
            : base(parameters, FAVORITE_GAME_DICTIONARY_ID)
        {
        }
    }
}
