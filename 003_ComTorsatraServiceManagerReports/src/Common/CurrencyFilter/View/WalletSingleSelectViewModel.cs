/*
 * Builds a grouped single-choice list of wallet types, where each group key maps to a list of
 * items keyed by the wallet type's GUID. SetWallets labels each item with the wallet type's Name,
 * and SetCurrencyCodes labels it with the currency code that the server format provider gives for
 * that GUID. Both pass the converted groups and CreateTreeItem to the base Init. SelectWallet
 * searches AllItems, so one of the two setters must run first.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.UIComponents.WPF.GroupedSingleSelectorControl;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter.View
{
    public class WalletSingleSelectViewModel : GroupedSingleSelectViewModel<GuidItemViewModel>
    {
        public BLBaseGUID SelectedWallet => SelectedKey.Key;

        public void SetWallets(IReadOnlyDictionary<string, IReadOnlyList<BLWalletType>> walletTypes)
        {
            Init(walletTypes.ToDictionary(pair => pair.Key, pair => GetWalletItems(pair.Value)), CreateTreeItem);
        }

        public void SetCurrencyCodes(IReadOnlyDictionary<string, IReadOnlyList<BLWalletType>> walletTypes, ServerFormatProvider formatProvider)
        {
            Init(walletTypes.ToDictionary(pair => pair.Key, pair => GetCurrencyCodeItems(pair.Value, formatProvider)), CreateTreeItem);
        }

        public void SelectWallet(BLBaseGUID walletId)
        {
            // LINQ First throws InvalidOperationException when no item has this GUID, for example
            // when the id is unknown or no setter has run yet.
            var walletItem = AllItems.First(item => item.Key.Key.Equals(walletId));
            SelectedKey = walletItem.Key;
        }

        private static IReadOnlyList<GuidItemViewModel> GetCurrencyCodeItems(IReadOnlyList<BLWalletType> walletTypes, ServerFormatProvider formatProvider)
        {
            // Each item gets the same two true flags as in GetWalletItems. Only the displayed text
            // differs between the two lists.
            return walletTypes
                .Select(walletType => new GuidItemViewModel(walletType.Guid, formatProvider.GetWalletCurrencyCode(walletType.Guid), true, true))
                .ToList();
        }

        private static IReadOnlyList<GuidItemViewModel> GetWalletItems(IReadOnlyList<BLWalletType> walletTypes)
        {
            return walletTypes
                .Select(walletType => new GuidItemViewModel(walletType.Guid, walletType.Name, true, true))
                .ToList();
        }

        private static TreeItemViewModel<GuidItemViewModel> CreateTreeItem(GuidItemViewModel item)
        {
            // The tree node is labelled with item.Value.
            return new TreeItemViewModel<GuidItemViewModel>(item, item.Value);
        }
    }
}
