using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core
{
    /// <summary>
    /// Sent by the buy-in section when another wallet (pocket) is chosen, with the money format of
    /// that wallet; the game and prize sections follow it.
    /// </summary>
    internal class CurrencyChangedMessage
    {
        public CurrencyChangedMessage(PocketWallet pocketWallet, IMoneyFormat moneyFormat)
        {
            PocketWallet = pocketWallet;
            MoneyFormat = moneyFormat;
        }

        public PocketWallet PocketWallet { get; }

        public IMoneyFormat MoneyFormat { get; }
    }
}
