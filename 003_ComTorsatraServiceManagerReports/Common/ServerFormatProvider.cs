using System;
using System.Collections.Generic;
using System.Globalization;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// Formats a server's money by its wallets.
    /// </summary>
    public class ServerFormatProvider : IFormatProvider, IWalletFormatProvider
    {
        private readonly IReadOnlyDictionary<BLBaseGUID, BLWalletType> walletTypes;

        public ServerFormatProvider(IReadOnlyDictionary<BLBaseGUID, BLWalletType> walletTypes)
        {
            this.walletTypes = walletTypes;
        }

        /// <summary>
        /// Numbers are formatted as the current culture does; money asks for this provider to name
        /// its wallet by its code.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ServerFormatProvider) ? this : CultureInfo.CurrentCulture.GetFormat(formatType);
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

        IMoneyFormat IWalletFormatProvider.GetWalletFormat(PocketType pocket, BLBaseGUID walletId)
        {
            return GetWalletFormat(pocket, walletId);
        }

        /// <summary>
        /// How amounts of a pocket of the wallet are written: after the wallet's code, spaced;
        /// tournament money adds " TM".
        /// </summary>
        public MoneyFormat GetWalletFormat(PocketType pocket, BLBaseGUID walletId)
        {
            return new MoneyFormat(GetWalletCurrencyCode(walletId), true, true, pocket == PocketType.Tm ? " TM" : null);
        }
    }
}
