namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// The order wallets are listed in by their kind: the operator's own money first, then a third
    /// party's, then play money.
    /// </summary>
    public static class WalletAttributeSorter
    {
        /// <summary>
        /// The sort key of the kind of wallet.
        /// </summary>
        public static int OrderBy(WalletAttribute walletAttribute)
        {
            if (walletAttribute.HasFlag(WalletAttribute.PlayMoney))
            {
                return 2;
            }

            return walletAttribute.HasFlag(WalletAttribute.External) ? 1 : 0;
        }
    }
}
