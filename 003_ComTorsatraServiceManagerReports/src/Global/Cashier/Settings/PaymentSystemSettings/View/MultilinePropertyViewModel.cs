/*
 * Property editor view model for multiline text; it adds nothing to PropertyViewModel beyond its
 * own type.
 */
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.View
{
    internal class MultilinePropertyViewModel : PropertyViewModel
    {
        public MultilinePropertyViewModel(PaymentSystemProperty property, IMessenger messenger) : base(property, messenger)
        {
        }
    }
}
