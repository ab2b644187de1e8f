using System.Collections.Generic;
using Com.Torsatra.ServiceManager.General;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Services
{
    /// <summary>
    /// Display captions for each windfall option type; every option view model reads its caption
    /// here at construction.
    /// </summary>
    public static class WindfallOptionNames
    {
        private static readonly IDictionary<WindfallOptionType, string> optionNames = new Dictionary<WindfallOptionType, string>
        {
            [WindfallOptionType.Flipout] = "Flipout",
            [WindfallOptionType.AllInOrFold] = "All-in or Fold",
            [WindfallOptionType.BombPot] = "Bomb pot",
            [WindfallOptionType.Dealmaking] = "Deal making",
            [WindfallOptionType.RecentWinners] = "Recent winners",
            [WindfallOptionType.Jackpot] = "Jackpot",
            [WindfallOptionType.BountyJackpot] = "Bounty jackpot"
        };

        /// <summary>
        /// The caption of the option type; a type without a caption throws.
        /// </summary>
        public static string GetOptionName(WindfallOptionType optionType)
        {
            if (!optionNames.TryGetValue(optionType, out var name))
            {
                throw new TorsatraException("Cant find option name for type: " + optionType);
            }

            return name;
        }
    }
}
