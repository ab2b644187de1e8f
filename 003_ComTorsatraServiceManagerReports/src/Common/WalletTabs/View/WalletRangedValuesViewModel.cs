/*
 * Presents a WalletRangedValues as one tab per wallet range, with every tab sharing the same
 * default range. Tabs are ordered once, at construction, by WalletComparer: the session's default
 * wallet first, then filled tabs, then by name. Later IsFilled changes do not reorder them.
 * GetWalletRangedValues reads each tab's current values and rebuilds the whole set.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs.View
{
    public class WalletRangedValuesViewModel : BaseValidateViewModel, IWalletTabs
    {
        private readonly WalletRangedValues walletRangedValues;
        private string rangeColumnHeader;

        public WalletRangedValuesViewModel(WalletRangedValues walletRangedValues, SessionContext context)
        {
            this.walletRangedValues = walletRangedValues;
            var walletComparer = new WalletComparer(context.SessionData.Options.DefaultWalletId);
            // The key is the tab itself, so the comparer sees each tab's wallet id, IsFilled flag
            // and name.
            IOrderedEnumerable<RangedValuesViewModel> orderedViewModels = walletRangedValues.Ranges.Select(range => new RangedValuesViewModel(range, walletRangedValues.DefaultRange, context))
                                                                                                   .OrderBy<RangedValuesViewModel, IWalletTab>(walletTab => walletTab, walletComparer);
            RangeViewModels = new ObservableCollection<RangedValuesViewModel>(orderedViewModels);
        }

        public bool IsSingleWallet => RangeViewModels.Count == 1;

        public string RangeColumnHeader
        {
            get => rangeColumnHeader;
            set => SetPropertyValue(ref rangeColumnHeader, value);
        }

        public ObservableCollection<RangedValuesViewModel> RangeViewModels { get; }

        public WalletRangedValues GetWalletRangedValues()
        {
            List<RangedValues> ranges = RangeViewModels.Select(tab => tab.GetRangedValues()).ToList();
            // WithRanges aligns the result to the session's wallet list again, reusing the default
            // range and specification.
            return walletRangedValues.WithRanges(ranges);
        }
    }
}
