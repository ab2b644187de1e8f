using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.GameFilterItem
{
    /// <summary>
    /// The games one of which can be chosen, by game name, with their captions, in their order.
    /// </summary>
    public class GamesSingleSelector
    {
        public GamesSingleSelector(IEnumerable<KeyValuePair<string, string>> games)
        {
            Games = games.ToList();
        }

        /// <summary>
        /// The game names with their captions.
        /// </summary>
        public IReadOnlyList<KeyValuePair<string, string>> Games { get; }

        public bool Contains(string gameName)
        {
            return Games.Any(game => game.Key == gameName);
        }
    }
}
