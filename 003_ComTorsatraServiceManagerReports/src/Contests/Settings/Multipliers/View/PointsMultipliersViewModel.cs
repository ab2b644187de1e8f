/*
 * Holds the state of the points multipliers editor: the texts the factory fills in and a wallet
 * range table view model built from the given multipliers and session context. The edited table is
 * read back through GetPointsMultipliers, not through Save.
 */
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs.View;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.View
{
    internal class PointsMultipliersViewModel : SaveViewModel
    {
        private string caption;
        private string description;
        private string multiplierColumnHeader;
        private bool multiplierIsInteger;

        public PointsMultipliersViewModel(
            WalletRangedValues multipliers,
            SessionContext context)
        {
            WalletMultipliersViewModel = new WalletRangedValuesViewModel(multipliers, context);
        }

        public WalletRangedValuesViewModel WalletMultipliersViewModel { get; }

        public string Caption
        {
            get { return caption; }
            set { SetPropertyValue(ref caption, value); }
        }
        public string Description
        {
            get { return description; }
            set { SetPropertyValue(ref description, value); }
        }
        public string MultiplierColumnHeader
        {
            get { return multiplierColumnHeader; }
            set { SetPropertyValue(ref multiplierColumnHeader, value); }
        }
        public bool MultiplierIsInteger
        {
            get { return multiplierIsInteger; }
            set { SetPropertyValue(ref multiplierIsInteger, value); }
        }

        /// <summary>
        /// Nothing is persisted here; the wallet view model keeps the edits until
        /// GetPointsMultipliers collects them.
        /// </summary>
        protected override void Save()
        {
        }

        /// <summary>
        /// Delegates to the wallet view model, which holds the edited ranges.
        /// </summary>
        public WalletRangedValues GetPointsMultipliers()
        {
            return WalletMultipliersViewModel.GetWalletRangedValues();
        }
    }
}
