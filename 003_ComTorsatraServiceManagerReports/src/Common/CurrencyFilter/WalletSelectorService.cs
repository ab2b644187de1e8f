using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter
{
    /// <summary>
    /// The wallets a wallet selector offers, by category.
    /// </summary>
    public class WalletSelectorService
    {
        private const string RealMoneyCategory = "Real money";
        private const string PlayMoneyCategory = "Play money";

        private readonly SessionContext context;

        public WalletSelectorService(SessionContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// The operator's own wallets and those of the given kind, in the categories real money and
        /// play money; a category without wallets is left out.
        /// </summary>
        public IReadOnlyDictionary<string, IReadOnlyList<BLWalletType>> GetCategories(WalletAttribute attribute)
        {
            var accepted = attribute | WalletAttribute.Internal;
            var wallets = context.SessionData.GetWalletTypes(WalletAttributes.None).Values
                .Where(wallet => (wallet.WalletAttribute & accepted) != WalletAttribute.None)
                .ToList();
            var categories = new Dictionary<string, IReadOnlyList<BLWalletType>>();
            var realMoney = wallets.Where(wallet => !wallet.WalletAttribute.HasFlag(WalletAttribute.PlayMoney)).ToList();
            var playMoney = wallets.Where(wallet => wallet.WalletAttribute.HasFlag(WalletAttribute.PlayMoney)).ToList();
            if (realMoney.Count > 0)
            {
                categories.Add(RealMoneyCategory, realMoney);
            }

            if (playMoney.Count > 0)
            {
                categories.Add(PlayMoneyCategory, playMoney);
            }

            return categories;
        }
    }
}
