using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.View;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings
{
    /// <summary>
    /// Opens the editor of one payment system: the window shows first, and the settings load
    /// into it.
    /// </summary>
    internal class EditPaymentSystemSettingsActionLogic
    {
        private readonly BLBaseGUID paymentSystemId;

        private readonly IServer server;

        public EditPaymentSystemSettingsActionLogic(BLBaseGUID paymentSystemId, IServer server)
        {
            this.paymentSystemId = paymentSystemId;
            this.server = server;
        }

        public void Call()
        {
            var viewModel = CreateViewModel(out var bean);
            new PaymentSystemSettingsWindow(viewModel).Show();
            bean.Load();
        }

        /// <summary>
        /// The editor's view model on a new bean, before any window shows it or the bean loads.
        /// </summary>
        internal PaymentSystemSettingsViewModel CreateViewModel(out PaymentSystemSettingsBean bean)
        {
            bean = new PaymentSystemSettingsBean(paymentSystemId, server);
            return new PaymentSystemSettingsViewModel(bean);
        }
    }
}
