/*
 * Maps each poker table group option type to its display caption. The static dictionary is filled
 * once by the static constructor. GetOptionName returns the caption, or throws TorsatraException
 * when the type has no entry.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.General;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common
{
    public static class PokerTableGroupOptionNames
    {
        private static readonly IDictionary<PokerTableGroupOptionType, string> optionNames;


        static PokerTableGroupOptionNames()
        {
            // Thirteen entries. The Restraddle caption also names Straddle, and the RunItTwice
            // caption covers two or three runs.
            optionNames = new Dictionary<PokerTableGroupOptionType, string>
                          {
                              [PokerTableGroupOptionType.Ante] = "Ante",
                              [PokerTableGroupOptionType.Cap] = "Cap",
                              [PokerTableGroupOptionType.Straddle] = "Straddle",
                              [PokerTableGroupOptionType.Restraddle] = "Straddle + Restraddle",
                              [PokerTableGroupOptionType.RunItTwice] = "Run it 2/3 times",
                              [PokerTableGroupOptionType.BBJ] = "BBJ",
                              [PokerTableGroupOptionType.Anonymous] = "Anonymous",
                              [PokerTableGroupOptionType.Password] = "Password",
                              [PokerTableGroupOptionType.Disconnection] = "Disconnection protection",
                              [PokerTableGroupOptionType.AllInCashout] = "All-in cashout",
                              [PokerTableGroupOptionType.Flipout] = "Flipout",
                              [PokerTableGroupOptionType.AllInOrFold] = "All-in or Fold",
                              [PokerTableGroupOptionType.BombPot] = "Bomb pot"
                          };
        }

        public static string GetOptionName(PokerTableGroupOptionType pokerTableGroupOptionType)
        {
            // Checking first gives a TorsatraException naming the type instead of the dictionary
            // indexer's KeyNotFoundException; an enum value left out here makes its option view
            // model's constructor fail.
            if (!optionNames.ContainsKey(pokerTableGroupOptionType))
            {
                throw new TorsatraException("Cant find option name for type: " + pokerTableGroupOptionType);
            }
            
            return optionNames[pokerTableGroupOptionType];
        }
    }
}
