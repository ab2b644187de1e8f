/*
 * Edits the final-prize part of a contest setting: automatic prize payment with a paytable
 * template, an optional payout limit in a wallet currency, and a read-only total already paid.
 * Init must run first, because SetDefault, OnLoad, Save and the templates-loaded handler all read
 * the bean it stores. A messenger links this view model to the paytable template view model.
 * Incoming selection changes switch automatic payment on or off, and changes to IsVisible are sent
 * out as an enabled message. Save writes each value back only when the section is visible and the
 * matching flags are on, and clears it otherwise.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.PaytableTemplates;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View
{
    class FinalPrizesViewModel : BaseValidateViewModel
    {
        readonly IMessenger messenger;
        /// <summary>
        /// Set by Init and read by every later step, so calling SetDefault, OnLoad or Save before
        /// Init dereferences null.
        /// </summary>
        ContestSettingBean bean;

        bool isVisible;
        bool automaticPrizePaymentEnabled;
        bool payoutLimitEnabled;
        bool isScl;
        decimal payoutLimit;
        ObservableCollection<GuidItemViewModel> currencyCodes;
        BLBaseGUID payoutCurrencyCode;
        bool hasTotalPaid;
        decimal totalPaid;
        string totalPaidCurrency;
        bool isEditMode;

        public FinalPrizesViewModel(ContestPaytableTemplateViewModel contestPaytableTemplateViewModel, IMessenger messenger)
        {
            this.messenger = messenger;
            // With this object as recipient, the handler runs on every paytable selection change
            // sent through the same messenger.
            messenger.Register<ContestPaytableSelectionChangedMessage>(this, OnContestPaytableSelectionChanged);

            PaytableTemplateViewModel = contestPaytableTemplateViewModel;
        }

        public ContestPaytableTemplateViewModel PaytableTemplateViewModel { get; }

        public bool IsVisible
        {
            get => isVisible;
            set
            {
                // The follow-up runs only when the setter reports an actual change, so assigning
                // the same value sends no message.
                if (SetPropertyValue(ref isVisible, value))
                {
                    // Revalidation is needed because ValidateProperty reports nothing while
                    // hidden, so showing the section may expose a zero-limit error.
                    SendAutomaticPrizePaymentEnabled();
                }
            }
        }

        public bool AutomaticPrizePaymentEnabled
        {
            get => automaticPrizePaymentEnabled;
            set
            {
                if (SetPropertyValue(ref automaticPrizePaymentEnabled, value))
                {
                    // The PayoutLimit rule depends on this flag. For example, turning automatic
                    // payment off clears a zero-limit error.
                    ValidatePayoutLimit();
                }
            }
        }

        public bool PayoutLimitEnabled
        {
            get => payoutLimitEnabled;
            set
            {
                if (SetPropertyValue(ref payoutLimitEnabled, value))
                {
                    // Same reason as above: turning the limit off removes the zero-limit error,
                    // and turning it on with a limit of 0 raises it.
                    ValidatePayoutLimit();
                }
            }
        }

        public bool IsScl
        {
            get => isScl;
            set => SetPropertyValue(ref isScl, value);
        }

        public decimal PayoutLimit
        {
            get => payoutLimit;
            set => SetPropertyValue(ref payoutLimit, value);
        }

        public ObservableCollection<GuidItemViewModel> CurrencyCodes
        {
            get => currencyCodes;
            set => SetPropertyValue(ref currencyCodes, value);
        }

        public BLBaseGUID PayoutCurrencyCode
        {
            get => payoutCurrencyCode;
            set => SetPropertyValue(ref payoutCurrencyCode, value);
        }

        public bool HasTotalPaid
        {
            get => hasTotalPaid;
            set => SetPropertyValue(ref hasTotalPaid, value);
        }

        public decimal TotalPaid
        {
            get => totalPaid;
            set => SetPropertyValue(ref totalPaid, value);
        }

        public string TotalPaidCurrency
        {
            get => totalPaidCurrency;
            set => SetPropertyValue(ref totalPaidCurrency, value);
        }

        public bool IsEditMode
        {
            get => isEditMode;
            set => SetPropertyValue(ref isEditMode, value);
        }

        void ValidatePayoutLimit()
        {
            // Re-runs the PayoutLimit rule from ValidateProperty below.
            Validate(nameof(PayoutLimit));
        }

        void SendAutomaticPrizePaymentEnabled()
        {
            messenger.Send(new ContestPaytableSelectionEnabledMessage(IsVisible));
            ValidatePayoutLimit();
        }

        void OnContestPaytableSelectionChanged(ContestPaytableSelectionChangedMessage message)
        {
            // Any selected template turns automatic payment on, and clearing the selection (null
            // key) turns it off.
            AutomaticPrizePaymentEnabled = PaytableTemplateViewModel.SelectedKey != null;
        }

        public void Init(ContestSettingBean bean)
        {
            this.bean          = bean;
            // When the bean reports that its templates have loaded, they are pushed into the
            // paytable template view model.
            bean.OnPaytableTemplatesLoaded += PaytableTemplatesLoaded;

            // Built from the bean's cash token wallet currencies. OnLoad later searches this list
            // to name the total-paid currency.
            CurrencyCodes     = ComboUtils.GetGuidItemViewModels(bean.CashTokenWalletCurrencyCodes);
            IsEditMode        = bean.OperationType == OperationType.Edit;
        }

        public void SetDefault()
        {
            PayoutCurrencyCode = bean.DefaultWalletId;
        }

        public void OnLoad()
        {
            var contestSetting = bean.ContestSetting;
            AutomaticPrizePaymentEnabled = contestSetting.AutomaticPrizePayment;

            PaytableTemplateViewModel.SelectedKey = contestSetting.PaytableTemplateId;

            var payoutLimit = contestSetting.PayoutLimit;
            // With no stored limit, PayoutLimitEnabled, PayoutLimit and the currency keep whatever
            // values they had before, such as the default wallet from SetDefault.
            if (payoutLimit != null)
            {
                PayoutLimitEnabled  = true;
                PayoutLimit         = payoutLimit.Value.Value;
                PayoutCurrencyCode  = payoutLimit.Value.Wallet;
            }

            // Money is a nullable value type here, so a missing total becomes default Money with
            // Value 0, and HasTotalPaid ends up false.
            var paid = contestSetting.ConvertedTotalPaid ?? default;
            HasTotalPaid = paid.Value > 0;
            if (HasTotalPaid)
            {
                TotalPaid = paid.Value;
                // The wallet is matched against the keys in CurrencyCodes. If none matches,
                // TotalPaidCurrency is null.
                TotalPaidCurrency = CurrencyCodes.FirstOrDefault(code => code.Key.Equals(paid.Wallet))?.Value;
            }
        }

        public void SetReadOnly()
        {
            IsReadOnly = true;
            PaytableTemplateViewModel.IsReadOnly = true;
        }

        public void Save()
        {
            var contestSetting = bean.ContestSetting;
            // Example: visible with automatic payment off saves false, a null template and a null
            // limit, whatever the other fields hold.
            contestSetting.AutomaticPrizePayment    = IsVisible && AutomaticPrizePaymentEnabled;
            contestSetting.PaytableTemplateId       = IsVisible && AutomaticPrizePaymentEnabled ? PaytableTemplateViewModel.SelectedKey : null;
            // All three flags are required. The currency is asserted non-null, so
            // PayoutCurrencyCode must be set by SetDefault or OnLoad before this branch runs.
            contestSetting.PayoutLimit              = IsVisible && AutomaticPrizePaymentEnabled && PayoutLimitEnabled
                ? new Money(PayoutLimit, PayoutCurrencyCode!)
                : null;
        }

        void PaytableTemplatesLoaded(bool isLoaded)
        {
            PaytableTemplateViewModel.SetTemplates(bean.PaytableTemplates);
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // A hidden section never reports validation errors.
            if (!IsVisible) yield break;

            // A limit of 0 counts as empty only when both automatic payment and the limit are
            // enabled.
            if (propertyName == nameof(PayoutLimit) && AutomaticPrizePaymentEnabled && PayoutLimitEnabled && PayoutLimit == 0)
            {
                yield return new ValidationError("Value can't be empty");
            }
        }
    }
}
