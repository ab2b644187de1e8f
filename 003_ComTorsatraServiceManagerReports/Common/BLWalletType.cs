using System;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// What a kind of money (wallet) of a server is used for; a wallet may serve several uses.
    /// </summary>
    [Flags]
    public enum WalletAttributes
    {
        None = 0,

        /// <summary>
        /// Real money players deposit and the general accounting counts.
        /// </summary>
        General = 1,

        /// <summary>
        /// Money games are played for.
        /// </summary>
        Games = 2,

        /// <summary>
        /// Play money given for free.
        /// </summary>
        Free = 4
    }

    /// <summary>
    /// A kind of money (wallet) of a server: its id, names, currency code and uses.
    /// </summary>
    public class BLWalletType
    {
        public BLWalletType(BLBaseGUID guid, string name, string shortName, string currencyCode, WalletAttributes attributes)
        {
            Guid = guid;
            Name = name;
            ShortName = shortName;
            CurrencyCode = currencyCode;
            Attributes = attributes;
        }

        public BLBaseGUID Guid { get; }

        public string Name { get; }

        public string ShortName { get; }

        /// <summary>
        /// The code of the wallet's currency; null for a wallet of no currency, such as tokens.
        /// </summary>
        public string CurrencyCode { get; }

        public WalletAttributes Attributes { get; }

        /// <summary>
        /// The kind of money the wallet holds: play money for a wallet of free money, else the
        /// operator's own; with the currency code flag for a wallet of a currency.
        /// </summary>
        public WalletAttribute WalletAttribute => (Has(WalletAttributes.Free) ? WalletAttribute.PlayMoney : WalletAttribute.Internal)
                                                  | (CurrencyCode == null ? WalletAttribute.None : WalletAttribute.CurrencyCode);

        public bool Has(WalletAttributes attributes)
        {
            return (Attributes & attributes) == attributes;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
