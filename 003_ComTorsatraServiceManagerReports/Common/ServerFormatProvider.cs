using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// Formats a server's money by its wallets.
    /// </summary>
    public class ServerFormatProvider
    {
        private readonly IReadOnlyDictionary<BLBaseGUID, BLWalletType> walletTypes;

        public ServerFormatProvider(IReadOnlyDictionary<BLBaseGUID, BLWalletType> walletTypes)
        {
            this.walletTypes = walletTypes;
        }

        /// <summary>
        /// The code money of the wallet is shown with: its currency's code, or its short name for a
        /// wallet of no currency. An unknown wallet has none.
        /// </summary>
        public string GetWalletCurrencyCode(BLBaseGUID walletId)
        {
            return walletId != null && walletTypes.TryGetValue(walletId, out var walletType)
                ? walletType.CurrencyCode ?? walletType.ShortName
                : null;
        }
    }
}
