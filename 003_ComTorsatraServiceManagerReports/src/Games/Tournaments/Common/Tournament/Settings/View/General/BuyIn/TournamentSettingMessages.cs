using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn
{
    /// <summary>
    /// Sent when another pocket of a wallet is chosen for the buy-in: the pocket and how its amounts
    /// are written.
    /// </summary>
    internal class WalletChangedMessage
    {
        public WalletChangedMessage(PocketWallet pocketWallet, IMoneyFormat moneyFormat)
        {
            PocketWallet = pocketWallet;
            MoneyFormat = moneyFormat;
        }

        public PocketWallet PocketWallet { get; }

        public IMoneyFormat MoneyFormat { get; }
    }

    /// <summary>
    /// Sent when the chips a player starts with change.
    /// </summary>
    internal class ChipsPerPlayerChangedMessage
    {
        public ChipsPerPlayerChangedMessage(decimal chipsPerPlayer)
        {
            ChipsPerPlayer = chipsPerPlayer;
        }

        public decimal ChipsPerPlayer { get; }
    }
}
