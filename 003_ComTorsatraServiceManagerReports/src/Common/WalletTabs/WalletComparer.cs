/*
 * Orders wallet tabs: the default wallet first, then tabs with IsFilled before those without, then
 * by wallet name in ordinal order. Example: Z as the default, Y filled and X not filled sort as Z,
 * Y, X, whatever their names.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs
{
    public class WalletComparer : IComparer<IWalletTab>
    {
        private readonly BLBaseGUID defaultWalletId;

        public WalletComparer(BLBaseGUID defaultWalletId)
        {
            this.defaultWalletId = defaultWalletId;
        }

        public int Compare(IWalletTab firstValue, IWalletTab nextValue)
        {
            // The same wallet compares equal before any other rule, so the default wallet compared
            // with itself gives 0.
            if (firstValue.WalletId.Equals(nextValue.WalletId))
            {
                return 0;
            }
            if (nextValue.WalletId.Equals(defaultWalletId))
            {
                return 1;
            }
            if (firstValue.WalletId.Equals(defaultWalletId))
            {
                return -1;
            }
            if (!firstValue.IsFilled && nextValue.IsFilled)
            {
                return 1;
            }
            if (firstValue.IsFilled && !nextValue.IsFilled)
            {
                return -1;
            }
            return string.Compare(firstValue.WalletName, nextValue.WalletName, System.StringComparison.Ordinal);
        }
    }
}
