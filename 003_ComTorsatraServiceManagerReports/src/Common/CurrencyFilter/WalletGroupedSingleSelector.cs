using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter
{
    /// <summary>
    /// A choice of one of the server's general wallets (currencies), shown grouped. It starts on
    /// the server's default wallet, or, where the user's preferred currency may be chosen, on that
    /// (no wallet).
    /// </summary>
    [Serializable]
    public class WalletGroupedSingleSelector
    {
        private readonly List<BLBaseGUID> walletIds;
        private BLBaseGUID selected;

        public WalletGroupedSingleSelector(IServer server, bool userPreferred)
        {
            var sessionData = SessionDataCache.Instance[server];
            walletIds = sessionData.GetWalletTypes(WalletAttributes.General).Keys.ToList();
            UserPreferred = userPreferred;
            selected = userPreferred ? null : sessionData.Options.DefaultWalletId;
        }

        /// <summary>
        /// Whether "no wallet", the user's own preferred currency, may be chosen.
        /// </summary>
        public bool UserPreferred { get; }

        /// <summary>
        /// The wallets offered.
        /// </summary>
        public IReadOnlyList<BLBaseGUID> WalletIds => walletIds;

        /// <summary>
        /// The chosen wallet; null for the user's preferred one. A wallet not offered, or null where
        /// the preferred one is not offered, throws.
        /// </summary>
        public BLBaseGUID Selected
        {
            get { return selected; }
            set
            {
                if (value == null ? !UserPreferred : !walletIds.Contains(value))
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "The wallet is not offered.");
                }

                selected = value;
            }
        }
    }
}
