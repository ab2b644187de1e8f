/*
 * Fixed wallet tab description whose IsFilled is the inverse of the given default flag, so
 * WalletComparer and SelectFirstFilledTabBehavior treat it like a range tab.
 */
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs
{
    public class WalletParameters : IWalletTab
    {
        public BLBaseGUID WalletId { get; }
        public string WalletName { get; }
        public bool IsFilled { get; }

        public WalletParameters(BLBaseGUID walletId, string walletName, bool isDefaultValue)
        {
            WalletId = walletId;
            WalletName = walletName;
            IsFilled = !isDefaultValue;
        }
    }
}
