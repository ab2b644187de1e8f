/*
 * Opens editing of one payment system's settings by building an
 * EditPaymentSystemSettingsActionLogic with the stored server and calling it.
 */
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings
{
    public class PaymentSystemSettingsService
    {
        private readonly IServer server;
        
        public PaymentSystemSettingsService(IServer server)
        {
            this.server = server;
        }

        public void Edit(BLBaseGUID paymentSystemId)
        {
            new EditPaymentSystemSettingsActionLogic(paymentSystemId, server).Call();
        }
    }
}
