using System.Collections.Generic;
using Com.Torsatra.ServiceManager.CommManagers;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common
{
    /// <summary>
    /// What the table group editor loads before it opens: the tags used so far.
    /// </summary>
    internal class PokerTableGroupPresets
    {
        public PokerTableGroupPresets(CallResult<IReadOnlyList<string>> tags)
        {
            Tags = tags;
        }

        /// <summary>
        /// The tags offered for choice; not loaded when the call failed or the tags feature is off.
        /// </summary>
        public CallResult<IReadOnlyList<string>> Tags { get; }
    }
}
