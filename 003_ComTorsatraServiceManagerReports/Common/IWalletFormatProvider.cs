using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// Gives how the amounts of a wallet's pocket are written.
    /// </summary>
    public interface IWalletFormatProvider
    {
        IMoneyFormat GetWalletFormat(PocketType pocket, BLBaseGUID walletId);
    }
}
