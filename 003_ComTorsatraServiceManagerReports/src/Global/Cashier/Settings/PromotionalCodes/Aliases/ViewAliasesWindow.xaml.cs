/*
 * Window listing a code's aliases; loading starts when the window is loaded, and the list's
 * selection is copied into the view model.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.Aliases
{
    using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

    internal partial class ViewAliasesWindow : BaseWindow
    {
        public ViewAliasesWindow(ViewAliasesViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            // The constructor returns before Load finishes, so the list starts empty.
            Loaded += async (sender, args) => await viewModel.Load();
        }

        private readonly ViewAliasesViewModel viewModel;

        /// <summary>
        /// The list's selection goes to the view model, whose delete works on it.
        /// </summary>
        private void OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The whole selection is copied again on every change, so SelectedAliases holds the
            // list's current selection.
            this.viewModel.SelectedAliases.Clear();
            foreach (BLPromoCodeAlias alias in this.aliasesList.SelectedItems)
            {
                this.viewModel.SelectedAliases.Add(alias);
            }
        }
    }
}
