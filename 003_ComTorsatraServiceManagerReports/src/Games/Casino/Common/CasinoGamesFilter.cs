using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.GameFilterItem;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Common
{
    /// <summary>
    /// A choice of the server's casino games (its game names dictionary); none chosen means all.
    /// </summary>
    [Serializable]
    public class CasinoGamesFilter : IChoiceValue
    {
        private readonly List<GameFilterItem> games;
        private readonly List<GameFilterItem> selected = new List<GameFilterItem>();

        public CasinoGamesFilter(SelectorParameters parameters)
        {
            games = AllDictionaries.Instance.GetDictionary("DYID_GAME_NAMES", parameters.Server)
                .Select(pair => new GameFilterItem(pair.Key, pair.Value))
                .OrderBy(game => game.Name)
                .ToList();
        }

        public IReadOnlyList<GameFilterItem> Games => games;

        public IReadOnlyList<GameFilterItem> Selected => selected;

        /// <summary>
        /// Chooses the games with the given names; a name not offered throws.
        /// </summary>
        public void Select(IEnumerable<string> names)
        {
            var chosen = names.Select(name => games.FirstOrDefault(game => game.Name == name)
                                              ?? throw new ArgumentOutOfRangeException(nameof(names), name, "The game is not offered.")).ToList();
            selected.Clear();
            selected.AddRange(chosen);
        }

        /// <summary>
        /// The names of the chosen games; empty when none is chosen. The server's games are not
        /// kept per wallet, so the chosen wallets do not narrow them.
        /// </summary>
        public IEnumerable<string> GetGameNames(IReadOnlyList<BLBaseGUID> walletIds)
        {
            return selected.Select(game => game.Name);
        }

        IReadOnlyDictionary<object, string> IChoiceValue.Offered => games.ToDictionary(game => (object)game.Name, game => game.Name);

        IReadOnlyList<object> IChoiceValue.Chosen => selected.Select(game => game.Name).ToList();

        void IChoiceValue.Choose(IReadOnlyList<object> values) => Select(values.Cast<string>());

        public override string ToString()
        {
            return string.Join(", ", selected.Select(game => game.Name));
        }
    }
}
