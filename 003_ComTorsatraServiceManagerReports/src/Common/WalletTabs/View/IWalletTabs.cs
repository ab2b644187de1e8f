/*
 * Exposes the per-wallet range tab view models that a wallet tabs view binds to.
 */
using System.Collections.ObjectModel;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs.View
{
    public interface IWalletTabs
    {
        ObservableCollection<RangedValuesViewModel> RangeViewModels { get; }
    }
}
