using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.FeesAndLimits
{
    /// <summary>
    /// A payment system's deposit or cashout limits: one row per currency of the payment system,
    /// filled from the server; a currency the server has no limit for starts at zero.
    /// </summary>
    internal class PaymentSystemLimitsViewModel : AsyncSaveViewModel, IAsyncLoadViewModel
    {
        private readonly PaymentSystemFeesAndLimitsRepository repository;

        private readonly IReadOnlyList<string> currencies;

        public PaymentSystemLimitsViewModel(PaymentSystemFeesAndLimitsRepository repository, string kind, IReadOnlyList<string> currencies)
        {
            this.repository = repository;
            this.currencies = currencies;
            Kind = kind;
        }

        /// <summary>
        /// Deposit or Cashout.
        /// </summary>
        public string Kind { get; }

        public ObservableCollection<PaymentSystemLimit> Limits { get; } = new ObservableCollection<PaymentSystemLimit>();

        public async Task Load()
        {
            var limits = await repository.GetLimits(Kind);
            Limits.Clear();
            foreach (var currency in currencies)
            {
                Limits.Add(limits.Value.FirstOrDefault(limit => limit.Currency == currency) ?? new PaymentSystemLimit(currency));
            }
        }

        protected override async Task Save()
        {
            OnSave(await repository.SaveLimits(Kind, Limits));
        }
    }
}
