using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.GameFilterItem;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Services
{
    /// <summary>
    /// What the windfall settings screen asks of the setting's data beyond the bean's fields.
    /// </summary>
    internal class PokerWindfallService
    {
        private readonly PokerWindfallSettingsBean bean;

        public PokerWindfallService(PokerWindfallSettingsBean bean)
        {
            this.bean = bean;
        }

        /// <summary>
        /// The games allowed for the chosen wallet (those played in it), by name, in the bean's
        /// order.
        /// </summary>
        public GamesSingleSelector WalletChanged(TournamentType tournamentType, PocketWallet pocketWallet, string gameName)
        {
            var games = bean.Games
                .Where(game => Equals(game.Value.Wallet, pocketWallet?.Wallet))
                .Select(game => new KeyValuePair<string, string>(game.Key, game.Key));
            return new GamesSingleSelector(games);
        }
    }
}
