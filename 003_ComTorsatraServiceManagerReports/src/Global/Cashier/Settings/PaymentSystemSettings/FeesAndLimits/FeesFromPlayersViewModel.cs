using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.FeesAndLimits
{
    /// <summary>
    /// The fees a payment system takes from players for one operation (deposit or withdrawal):
    /// one row per currency of the payment system, filled from the server; a currency the server
    /// has no fee for starts at zero.
    /// </summary>
    internal class FeesFromPlayersViewModel : AsyncSaveViewModel, IAsyncLoadViewModel
    {
        private readonly PaymentSystemFeesAndLimitsRepository repository;

        private readonly IReadOnlyList<string> currencies;

        public FeesFromPlayersViewModel(PaymentSystemFeesAndLimitsRepository repository, string operation, IReadOnlyList<string> currencies)
        {
            this.repository = repository;
            this.currencies = currencies;
            Operation = operation;
        }

        public string Operation { get; }

        public ObservableCollection<PaymentSystemFee> Fees { get; } = new ObservableCollection<PaymentSystemFee>();

        public async Task Load()
        {
            var fees = await repository.GetFees(Operation);
            Fees.Clear();
            foreach (var currency in currencies)
            {
                Fees.Add(fees.Value.FirstOrDefault(fee => fee.Currency == currency) ?? new PaymentSystemFee(currency));
            }
        }

        protected override async Task Save()
        {
            OnSave(await repository.SaveFees(Operation, Fees));
        }
    }
}
