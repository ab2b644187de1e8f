/*
 * Offers the wallets a server has with the requested attributes, read once from SessionDataCache
 * at construction, and keeps the chosen subset. The filter UI works through IChoiceValue: Offered
 * maps each wallet id to its name, Chosen shows the current selection, and Choose forwards to
 * Select. Select checks every id before replacing the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter
{
    /// <summary>
    /// A choice of any of the server's general wallets (currencies); none chosen means all.
    /// </summary>
    [Serializable]
    public class WalletGroupedMultiSelector : IChoiceValue
    {
        /// <summary>
        /// The offered ids are kept in the order of the cache dictionary's keys and never change
        /// after construction.
        /// </summary>
        private readonly List<BLBaseGUID> walletIds;
        private readonly List<BLBaseGUID> selected = new List<BLBaseGUID>();
        private readonly Dictionary<object, string> names;

        public WalletGroupedMultiSelector(IServer server)
            : this(server, WalletAttributes.General)
        {
        }

        /// <summary>
        /// A choice of the server's wallets that have any of the attributes.
        /// </summary>
        public WalletGroupedMultiSelector(IServer server, WalletAttributes attributes)
        {
            // The wallet list is a snapshot, so wallets added to the cache later are not offered
            // by this instance.
            var walletTypes = SessionDataCache.Instance[server].GetWalletTypes(attributes);
            walletIds = walletTypes.Keys.ToList();
            names = walletTypes.ToDictionary(walletType => (object)walletType.Key, walletType => walletType.Value.Name);
        }

        public IReadOnlyList<BLBaseGUID> WalletIds => walletIds;

        /// <summary>
        /// Chooses the wallets; a wallet not offered throws.
        /// </summary>
        public void Select(IEnumerable<BLBaseGUID> ids)
        {
            // Materialising the ids first runs Choose's casts and enumerates them once. An
            // InvalidCastException therefore happens before anything changes.
            var chosen = ids.ToList();
            var unknown = chosen.FirstOrDefault(id => !walletIds.Contains(id));
            if (unknown != null)
            {
                throw new ArgumentOutOfRangeException(nameof(ids), unknown, "The wallet is not offered.");
            }

            // The selection is cleared only after every id passes, so a rejected call keeps the
            // previous choice. Duplicates are kept as given.
            selected.Clear();
            selected.AddRange(chosen);
        }

        IReadOnlyDictionary<object, string> IChoiceValue.Offered => names;

        /// <summary>
        /// This is a live read-only view, so it reflects later Select calls.
        /// </summary>
        IReadOnlyList<object> IChoiceValue.Chosen => selected;

        void IChoiceValue.Choose(IReadOnlyList<object> values) => Select(values.Cast<BLBaseGUID>());

        public IReadOnlyList<BLBaseGUID> GetSelectedIds()
        {
            // Returns a copy, so changing the returned list never alters the choice.
            return selected.ToList();
        }
    }
}
