using System;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// What kind of money a wallet holds: the operator's own, a third party's, or play money.
    /// </summary>
    [Flags]
    public enum WalletAttribute
    {
        None = 0,

        Internal = 1,

        External = 2,

        PlayMoney = 4,

        /// <summary>
        /// Amounts of the wallet are shown with its currency code.
        /// </summary>
        CurrencyCode = 8
    }

    /// <summary>
    /// Which kinds of wallet the uses of money take.
    /// </summary>
    public static class WalletAttributeExtensions
    {
        /// <summary>
        /// Whether a wallet of the given kind serves any of the uses: general (real) money is any
        /// wallet but play money, free money is play money, games take every wallet.
        /// </summary>
        public static bool Contains(this WalletAttributes uses, WalletAttribute attribute)
        {
            var isPlayMoney = attribute.HasFlag(WalletAttribute.PlayMoney);
            return (uses.HasFlag(WalletAttributes.General) && !isPlayMoney)
                   || (uses.HasFlag(WalletAttributes.Free) && isPlayMoney)
                   || uses.HasFlag(WalletAttributes.Games);
        }
    }
}
