using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter
{
    /// <summary>
    /// A choice of one of the server's general wallets (currencies), shown grouped. It starts on
    /// the server's default wallet, or, where the user's preferred currency may be chosen, on that
    /// (no wallet).
    /// </summary>
    [Serializable]
    public class WalletGroupedSingleSelector : IChoiceValue
    {
        private readonly List<BLBaseGUID> walletIds;
        private BLBaseGUID selected;
        private readonly Dictionary<object, string> names;

        public WalletGroupedSingleSelector(IServer server, bool userPreferred)
        {
            var sessionData = SessionDataCache.Instance[server];
            var walletTypes = sessionData.GetWalletTypes(WalletAttributes.General);
            walletIds = walletTypes.Keys.ToList();
            names = walletTypes.ToDictionary(walletType => (object)walletType.Key, walletType => walletType.Value.Name);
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

        IReadOnlyDictionary<object, string> IChoiceValue.Offered => names;

        IReadOnlyList<object> IChoiceValue.Chosen => selected == null ? new object[0] : new object[] { selected };

        /// <summary>
        /// The wallet ticked last is chosen; none ticked, the user's preferred one.
        /// </summary>
        void IChoiceValue.Choose(IReadOnlyList<object> values) => Selected = (BLBaseGUID)values.LastOrDefault();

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
