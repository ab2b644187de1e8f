using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF.GroupedSingleSelectorControl;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter.View
{
    /// <summary>
    /// A choice of the pocket of a wallet money is paid from, grouped by category.
    /// </summary>
    public class CurrencySingleSelectViewModel : GroupedSingleSelectViewModel<PocketWallet>
    {
        /// <summary>
        /// The wallet of the chosen pocket; null when none is chosen.
        /// </summary>
        public BLBaseGUID Wallet => SelectedKey?.Wallet;

        /// <summary>
        /// The chosen pocket; null when none is chosen.
        /// </summary>
        public PocketType? Pocket => SelectedKey?.Pocket;

        public void SetPocketWallets(PocketWalletCategories categories)
        {
            Init(categories.Categories, item => new TreeItemViewModel<PocketWallet>(item, item.Caption));
        }

        /// <summary>
        /// Chooses the first pocket of the wallet; nothing is chosen when no pocket has it.
        /// </summary>
        public void SelectWallet(BLBaseGUID walletId)
        {
            SelectedKey = AllItems.FirstOrDefault(item => Equals(item.Key.Wallet, walletId))?.Key;
        }
    }
}
