/*
 * Keeps the currency list's selection and the view model's EnabledCurrencyCodes in step both ways.
 * When the view model announces a new EnabledCurrencyCodes, the list's selection is rebuilt from
 * it; when the user changes the selection, the selected items go back to the view model. A flag
 * raised during the rebuild tells the two paths apart.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.View
{
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Controls;
    using Com.Torsatra.ServiceManager.Reports.Common.Currencies;
    using UIComponents.BaseUIC;
    using UIComponents.WPF;

    /// <summary>
    /// The payment system editor; its data context is the view model passed in. The currency list
    /// shows the enabled currencies as selected and gives the selection back to the view model.
    /// </summary>
    public partial class PaymentSystemSettingsWindow : BaseWindow
    {
        /// <summary>
        /// True only while the selection is being rebuilt from the view model, so the selection
        /// events that Clear and Add raise do not write a partial list (at first an empty one)
        /// back.
        /// </summary>
        private bool showingCurrencies;

        public PaymentSystemSettingsWindow(BaseViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        private PaymentSystemSettingsViewModel ViewModel => (PaymentSystemSettingsViewModel)DataContext;

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null list leaves the current selection as it is.
            if (e.PropertyName != nameof(PaymentSystemSettingsViewModel.EnabledCurrencyCodes) || ViewModel.EnabledCurrencyCodes == null)
            {
                return;
            }

            showingCurrencies = true;
            CurrenciesList.SelectedItems.Clear();
            foreach (var code in ViewModel.EnabledCurrencyCodes)
            {
                CurrenciesList.SelectedItems.Add(code);
            }

            showingCurrencies = false;
        }

        private void OnCurrenciesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!showingCurrencies)
            {
                ViewModel.EnabledCurrencyCodes = CurrenciesList.SelectedItems.Cast<CurrencyCode>().ToList();
            }
        }
    }
}
