/*
 * Builds the list of wallet and pocket pairs offered for selection. WalletPockets reads the
 * general wallet types from the session cache for a server and pairs each with every entry of the
 * pocket-type dictionary it was given. WalletPocketItem wraps one pair for display, and its
 * ToString returns the wallet short name and pocket name joined by a space.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletPocket
{
    class WalletPocket
    {
        public BLBaseGUID WalletId { get; set; }
        public string WalletShortName { get; set; }
        public BLBaseGUID PocketId { get; set; }
        public string PocketName { get; set; }
    }

    class WalletPocketItem
    {
        private readonly WalletPocket walletPocket;
        private readonly string text;

        public WalletPocketItem(WalletPocket walletPocket)
        {
            this.walletPocket = walletPocket;
            // The text is computed once here, so later edits to the wrapped pair's names do not
            // show in ToString.
            text = walletPocket.WalletShortName + " " + walletPocket.PocketName;
        }

        public WalletPocket WalletPocket => walletPocket;

        public override string ToString()
        {
            return text;
        }
    }

    class WalletPockets
    {
        private readonly BLSessionData sessionData;
        private readonly IReadOnlyDictionary<BLBaseGUID, string> pocketTypesDictionary;

        public WalletPockets(IReadOnlyDictionary<BLBaseGUID, string> pocketTypesDictionary, IServer server)
        {
            // Session data is looked up once, at construction, from the shared cache for this
            // server.
            sessionData =  SessionDataCache.Instance[server];
            this.pocketTypesDictionary = pocketTypesDictionary;
        }

        public IReadOnlyList<WalletPocket> GetWalletPockets()
        {
            List<BLWalletType> wallets = sessionData.GetWalletTypes(WalletAttributes.General).Values.ToList();
            // Wallets are ordered by short name using the invariant culture, so the output groups
            // all pockets of one wallet together in that order.
            wallets.Sort(delegate (BLWalletType first, BLWalletType next)
            {
                return string.Compare(first.ShortName, next.ShortName, System.StringComparison.InvariantCulture);
            });
            List<WalletPocket> walletPockets = new List<WalletPocket>();
            // This is a cross product: 2 wallets and 3 pocket types give 6 entries, while no
            // wallets or an empty dictionary give an empty list. Pocket order follows the
            // dictionary's enumeration order.
            foreach (BLWalletType wallet in wallets)
            {
                foreach (KeyValuePair<BLBaseGUID, string> pocketTypes in pocketTypesDictionary)
                {
                    var pocketId = pocketTypes.Key;
                    walletPockets.Add(new WalletPocket { WalletId = wallet.Guid, WalletShortName = wallet.ShortName, PocketId = pocketId, PocketName = pocketTypes.Value });
                }
            }
            return walletPockets;
        }
    }
}
