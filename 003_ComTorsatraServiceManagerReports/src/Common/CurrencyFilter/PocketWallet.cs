using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter
{
    /// <summary>
    /// A pocket of a wallet money can be paid from, with the caption it is shown by; two are equal
    /// when both pocket and wallet are.
    /// </summary>
    public class PocketWallet : IEquatable<PocketWallet>
    {
        public PocketWallet(PocketType pocket, BLBaseGUID wallet, string caption)
        {
            Pocket = pocket;
            Wallet = wallet;
            Caption = caption;
        }

        public PocketType Pocket { get; }

        public BLBaseGUID Wallet { get; }

        public string Caption { get; }

        public bool Equals(PocketWallet other)
        {
            return other != null && Pocket == other.Pocket && Equals(Wallet, other.Wallet);
        }

        public override bool Equals(object obj) => Equals(obj as PocketWallet);

        public override int GetHashCode() => ((int)Pocket * 397) ^ (Wallet?.GetHashCode() ?? 0);

        public override string ToString() => Caption;
    }

    /// <summary>
    /// The pockets of the wallets an editor offers, grouped by category (cash, tournament money).
    /// </summary>
    public class PocketWalletCategories
    {
        public const string CASH = "Cash";

        public const string TOURNAMENT_MONEY = "Tournament money";

        public PocketWalletCategories(IReadOnlyDictionary<string, IReadOnlyList<PocketWallet>> categories)
        {
            Categories = categories;
        }

        public IReadOnlyDictionary<string, IReadOnlyList<PocketWallet>> Categories { get; }

        /// <summary>
        /// The cash and the tournament money pockets of the given wallets, captioned by the wallet's
        /// code ("USD", "USD TM"); tournament money only when offered.
        /// </summary>
        public static PocketWalletCategories Create(IEnumerable<BLWalletType> wallets, ServerFormatProvider formatProvider, bool tournamentMoney)
        {
            var walletList = wallets.ToList();
            var categories = new Dictionary<string, IReadOnlyList<PocketWallet>>
            {
                [CASH] = walletList.Select(wallet => new PocketWallet(PocketType.Cash, wallet.Guid, formatProvider.GetWalletCurrencyCode(wallet.Guid))).ToList()
            };
            if (tournamentMoney)
            {
                categories[TOURNAMENT_MONEY] = walletList
                    .Select(wallet => new PocketWallet(PocketType.Tm, wallet.Guid, formatProvider.GetWalletCurrencyCode(wallet.Guid) + " TM"))
                    .ToList();
            }

            return new PocketWalletCategories(categories);
        }

        /// <summary>
        /// The pocket of the wallet; null when it is not offered or no pocket is given.
        /// </summary>
        public PocketWallet Get(PocketType? pocket, BLBaseGUID walletId)
        {
            return pocket == null
                ? null
                : Categories.Values.SelectMany(items => items).FirstOrDefault(item => item.Pocket == pocket.Value && Equals(item.Wallet, walletId));
        }
    }
}
