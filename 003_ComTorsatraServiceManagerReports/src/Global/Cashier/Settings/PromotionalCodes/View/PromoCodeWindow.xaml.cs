/*
 * Keeps the usage-type list's multi-selection and the view model's SelectedUsageTypes in step by
 * hand. On load, it ticks the items whose keys are already chosen. On each selection change, it
 * writes the ticked keys back.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View
{
    using System.Linq;
    using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

    internal partial class PromoCodeWindow : BaseWindow
    {
        public PromoCodeWindow(PromoCodeViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            Loaded += (sender, args) =>
            {
                // Only items of UsageTypes whose Key is in SelectedUsageTypes are ticked, so a
                // chosen key with no matching item is not shown.
                foreach (var item in viewModel.UsageTypes.Where(item => viewModel.SelectedUsageTypes.Contains(item.Key)))
                {
                    this.usageTypesList.SelectedItems.Add(item);
                }
            };
        }

        private readonly PromoCodeViewModel viewModel;

        /// <summary>
        /// The usage types ticked in the list go to the view model, which has no bindable list of them.
        /// </summary>
        private void OnUsageTypesChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Rebuilds the whole key list from the current selection each time, so an empty
            // selection gives an empty list, not null.
            this.viewModel.SelectedUsageTypes = this.usageTypesList.SelectedItems.Cast<UsageTypeItemViewModel>().Select(item => item.Key).ToList();
        }
    }
}
