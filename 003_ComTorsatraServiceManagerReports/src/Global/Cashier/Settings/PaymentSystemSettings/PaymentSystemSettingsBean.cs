using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Currencies;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.FeesAndLimits;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.TemplatesList;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings
{
    /// <summary>
    /// What the payment system editor works on: the settings of one payment system, loaded and
    /// saved through the server, with the server's licensed features and lookups. Load and save
    /// report their outcome through OnLoadCompleted and OnSaveCompleted.
    /// </summary>
    internal class PaymentSystemSettingsBean
    {
        private readonly BLBaseGUID paymentSystemId;

        private readonly IServer server;

        public PaymentSystemSettingsBean(BLBaseGUID paymentSystemId, IServer server)
        {
            this.paymentSystemId = paymentSystemId;
            this.server = server;
            var features = new FeaturesService(server);
            AvailableFeatures = Enum.GetValues(typeof(FeatureKeys)).Cast<FeatureKeys>().Where(features.HasFeature).ToList();
            WebDocPageUrl = new WebDocPageUrl(server.Url);
            EmailTemplateTypes = SessionDataCache.Instance[server].Constants.EmailTemplateTypes;
            FeesAndLimitsRepository = new PaymentSystemFeesAndLimitsRepository(paymentSystemId, server);
            CashoutLimitsService = new CashoutLimitsService(FeesAndLimitsRepository, () => EnabledCurrencyCodes);
        }

        public BLPaymentSystemSettings Settings { get; private set; }

        /// <summary>
        /// The features the server licenses.
        /// </summary>
        public IReadOnlyCollection<FeatureKeys> AvailableFeatures { get; }

        public WebDocPageUrl WebDocPageUrl { get; }

        public BLEmailTemplateTypes EmailTemplateTypes { get; }

        /// <summary>
        /// The template choice of each e-mail template type the payment system sends, built at the
        /// load with the kept choice.
        /// </summary>
        public IDictionary<BLBaseGUID, MessageTemplatesViewModel> MessageTemplatesViewModels { get; } = new Dictionary<BLBaseGUID, MessageTemplatesViewModel>();

        /// <summary>
        /// The kinds of transaction a fee applies to.
        /// </summary>
        public PaymentTransactionOperations TransactionOperations { get; } = new PaymentTransactionOperations();

        /// <summary>
        /// Opens the cashout limits of the payment system.
        /// </summary>
        public CashoutLimitsService CashoutLimitsService { get; }

        /// <summary>
        /// The server calls of the payment system's fees and limits.
        /// </summary>
        public PaymentSystemFeesAndLimitsRepository FeesAndLimitsRepository { get; }

        /// <summary>
        /// The codes of the currencies enabled for the payment system; the fees and limits have one
        /// row each.
        /// </summary>
        public IReadOnlyList<string> EnabledCurrencyCodes => (Settings?.EnabledCurrencies ?? new List<CurrencyCode>()).Select(code => code.Code).ToList();

        public Action<bool> OnLoadCompleted { get; set; }

        public Action<bool> OnSaveCompleted { get; set; }

        /// <summary>
        /// Reads the settings from the server; OnLoadCompleted tells whether they came.
        /// </summary>
        public void Load()
        {
            SimplifiedServiceCall.AsyncCall(MethodIdCM.GET_PAYMENT_SYSTEM_SETTINGS, server, new object[] { TLConverter.PrepareGuid(paymentSystemId) },
                                            typeof(BLPaymentSystemSettings), async (sender, eventArgs) =>
                                            {
                                                var isLoaded = eventArgs.IsLoaded && eventArgs.Objects.Count > 0;
                                                if (isLoaded)
                                                {
                                                    Settings = (BLPaymentSystemSettings)eventArgs.Objects[0];
                                                    foreach (var templateType in Settings.PaymentSystemTemplatesInfos)
                                                    {
                                                        var templates = new MessageTemplatesViewModel(new MessageTemplateNavigationService(server, templateType))
                                                            { Items = ComboUtils.GetGuidItemViewModels((await new MessageTemplateRepository(server).GetTemplateItems(templateType)).Value) };
                                                        templates.SelectedKey = Settings.Templates.TryGetValue(templateType, out var chosen) ? chosen : null;
                                                        MessageTemplatesViewModels[templateType] = templates;
                                                    }
                                                }

                                                OnLoadCompleted?.Invoke(isLoaded);
                                            });
        }

        /// <summary>
        /// Sends the settings, with the template chosen for each type, to the server; OnSaveCompleted
        /// tells whether it kept them, and the changed list row goes to the open reports.
        /// </summary>
        public void Save()
        {
            foreach (var templates in MessageTemplatesViewModels)
            {
                Settings.Templates[templates.Key] = templates.Value.SelectedKey;
            }

            SimplifiedServiceCall.AsyncCall(MethodIdCM.SAVE_PAYMENT_SYSTEM_SETTINGS, server, new object[] { Settings.ConvertToTransport() },
                                            typeof(BLPaymentSystemSettingsRow), (sender, eventArgs) => OnSaveCompleted?.Invoke(eventArgs.IsLoaded));
        }

        /// <summary>
        /// Opens the fees taken from players for the operation.
        /// </summary>
        public void ViewFeesFromPlayers(string operation)
        {
            new FeesFromPlayersWindow(new FeesFromPlayersViewModel(FeesAndLimitsRepository, operation, EnabledCurrencyCodes)).ShowDialog();
        }

        /// <summary>
        /// Opens the deposit limits.
        /// </summary>
        public void ViewDepositLimits()
        {
            new PaymentSystemLimitsWindow(new PaymentSystemLimitsViewModel(FeesAndLimitsRepository,
                PaymentSystemFeesAndLimitsRepository.DEPOSIT_LIMITS, EnabledCurrencyCodes)).ShowDialog();
        }
    }

    /// <summary>
    /// The kinds of transaction a payment system's fee applies to.
    /// </summary>
    internal class PaymentTransactionOperations
    {
        public string Deposit => "Deposit";

        public string Withdrawal => "Withdrawal";
    }

    /// <summary>
    /// Opens the cashout limits of a payment system, one row per enabled currency.
    /// </summary>
    internal class CashoutLimitsService
    {
        private readonly PaymentSystemFeesAndLimitsRepository repository;

        private readonly Func<IReadOnlyList<string>> currencies;

        public CashoutLimitsService(PaymentSystemFeesAndLimitsRepository repository, Func<IReadOnlyList<string>> currencies)
        {
            this.repository = repository;
            this.currencies = currencies;
        }

        public void Edit()
        {
            new PaymentSystemLimitsWindow(new PaymentSystemLimitsViewModel(repository,
                PaymentSystemFeesAndLimitsRepository.CASHOUT_LIMITS, currencies())).ShowDialog();
        }
    }
}
