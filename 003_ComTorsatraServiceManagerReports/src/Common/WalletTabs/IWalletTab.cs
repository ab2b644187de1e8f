using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs
{
    /// <summary>
    /// A tab of per-wallet values: its wallet, the name it shows and whether its values differ
    /// from the defaults.
    /// </summary>
    public interface IWalletTab
    {
        BLBaseGUID WalletId { get; }

        string WalletName { get; }

        bool IsFilled { get; }
    }
}
