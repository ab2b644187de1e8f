/*
 * Window for adding aliases to a promotional code; its only work is passing the typed view model
 * to the base window.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.Aliases
{
    using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

    internal partial class AddAliasesWindow : BaseWindow
    {
        public AddAliasesWindow(AddAliasesViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
