/*
 * Property editor view model for values picked from a fixed list; it keeps the property's Items so
 * a combo box can bind to them.
 */
using DevExpress.Mvvm;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.View
{
    internal class ComboBoxPropertyViewModel : PropertyViewModel
    {
        public ComboBoxPropertyViewModel(PaymentSystemProperty property, IMessenger messenger) : base(property, messenger)
        {
            Items = property.Items;
        }

        public IReadOnlyList<string> Items { get; }
    }
}
