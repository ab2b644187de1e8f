/*
 * Edits one payment system's settings in a dialog backed by a PaymentSystemSettingsBean. The
 * constructor subscribes to the bean's load and save events, reads the feature flags once and
 * builds the commands. When loading succeeds, OnLoadCompleted copies the bean's settings into
 * bindable properties and builds the per-face view models. Name and TypeName keep CustomName in
 * step, and ValidateProperty checks the currencies and the payment means maximum. Save copies the
 * edited values back into the same settings object, asks each face to save, then calls bean.Save.
 */
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Currencies;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.UploadImageControl;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.TemplatesList;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using static Com.Torsatra.ServiceManager.Reports.Registrators.FeatureKeys;
using Resources = Com.Torsatra.ServiceManager.Reports.Properties.Resources;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.View
{
    internal class PaymentSystemSettingsViewModel : AsyncSaveViewModel
    {
        /// <summary>
        /// Source of the loaded settings, feature list and templates; Save writes into
        /// bean.Settings, the same object that was loaded.
        /// </summary>
        private readonly PaymentSystemSettingsBean bean;

        private string name;

        private string typeName;

        private bool customName;

        private bool isEnabled;

        private bool depositsAreSupported;

        private bool withdrawalsAreSupported;

        private ObservableCollection<FaceSettingsViewModel> faceSettingsViewModelList;

        private FaceSettingsViewModel faceSettingsViewModel;

        private ObservableCollection<CurrencyCode> availableCurrencyCodes;

        private ICollection<CurrencyCode> enabledCurrencyCodes;

        private bool depositLimitsVisible;

        private bool cashoutRequiresDeposit;

        private bool paymentMeansLimitsEnabled;

        private bool forbidToModifyPaymentMeans;

        private bool forbidDuplicatedPaymentMeans;

        private bool limitMaximumPaymentMeans;

        private long maximumPaymentMeans;

        private bool emailNotificationsEnabled;

        private MessageTemplatesViewModel playerApprovedViewModel;

        private bool failedTemplatesEnabled;

        private MessageTemplatesViewModel playerFailedViewModel;

        public PaymentSystemSettingsViewModel(PaymentSystemSettingsBean bean)
        {
            this.bean = bean;

            // Attached here so that a successful load fills the properties; a failed load (false)
            // leaves them at their defaults.
            bean.OnLoadCompleted += OnLoadCompleted;
            bean.OnSaveCompleted += OnSave;

            // Feature flags are read once into get-only properties, so a later change to
            // AvailableFeatures is not reflected.
            TransactionFeesEnabled = bean.AvailableFeatures.Contains(TRANSACTION_FEES_FROM_USERS);
            DepositLimitsEnabled = bean.AvailableFeatures.Contains(DEPOSIT_LIMITS);

            OpenOverviewDocCommand = new DelegateCommand(() => WebDocPages.DOCS_URL_TBD_LINK_153738_1.Open(bean.WebDocPageUrl));

            OpenDocCommand = new DelegateCommand(() => WebDocPages.DOCS_URL_TBD_LINK_153738_2.Open(bean.WebDocPageUrl));

            ViewDepositFeesCommand = new DelegateCommand(() =>
                bean.ViewFeesFromPlayers(bean.TransactionOperations.Deposit));

            ViewDepositLimitsCommand = new DelegateCommand(() => bean.ViewDepositLimits());

            ViewWithdrawalFeesCommand = new DelegateCommand(() =>
                bean.ViewFeesFromPlayers(bean.TransactionOperations.Withdrawal));

            ViewCashoutLimitsCommand = new DelegateCommand(() => bean.CashoutLimitsService.Edit());

            // One size serves as both the preview size and the allowed image size.
            var size = new Size(166, 60);

            UploadImageViewModel = new UploadImageViewModel(bean.WebDocPageUrl.Value)
            {
                PreviewSize = size,
                AllowedSize = size,
                ClearButtonVisible = false
            };
        }

        public UploadImageViewModel UploadImageViewModel { get; }

        public ICommand OpenOverviewDocCommand { get; }

        public string Name
        {
            get => name;
            set
            {
                // CheckNames runs only when the value actually changes, keeping CustomName equal
                // to Name != TypeName.
                if (SetPropertyValue(ref name, value))
                {
                    CheckNames();
                }
            }
        }

        public string TypeName
        {
            get => typeName;
            private set
            {
                // TypeName is set only on load; setting it recomputes CustomName just as Name
                // does.
                if (SetPropertyValue(ref typeName, value))
                {
                    CheckNames();
                }
            }
        }

        public bool CustomName
        {
            get => customName;
            set => SetPropertyValue(ref customName, value);
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set => SetPropertyValue(ref isEnabled, value);
        }

        public bool DepositsAreSupported
        {
            get => depositsAreSupported;
            private set => SetPropertyValue(ref depositsAreSupported, value);
        }

        public bool WithdrawalsAreSupported
        {
            get => withdrawalsAreSupported;
            private set => SetPropertyValue(ref withdrawalsAreSupported, value);
        }

        public ObservableCollection<FaceSettingsViewModel> FaceSettingsViewModelList
        {
            get => faceSettingsViewModelList;

            set => SetPropertyValue(ref faceSettingsViewModelList, value);
        }

        public FaceSettingsViewModel FaceSettingsViewModel
        {
            get => faceSettingsViewModel;
            set => SetPropertyValue(ref faceSettingsViewModel, value);
        }

        public ObservableCollection<CurrencyCode> AvailableCurrencyCodes
        {
            get => availableCurrencyCodes;

            set => SetPropertyValue(ref availableCurrencyCodes, value);
        }

        public ICollection<CurrencyCode> EnabledCurrencyCodes
        {
            get => enabledCurrencyCodes;
            set => SetPropertyValue(ref enabledCurrencyCodes, value);
        }

        public bool DepositLimitsVisible
        {
            get => depositLimitsVisible;
            set => SetPropertyValue(ref depositLimitsVisible, value);
        }

        public bool TransactionFeesEnabled { get; }

        public ICommand ViewDepositFeesCommand { get; }

        public bool DepositLimitsEnabled { get; }

        public ICommand ViewDepositLimitsCommand { get; }

        public ICommand ViewWithdrawalFeesCommand { get; }

        public ICommand ViewCashoutLimitsCommand { get; }

        public ICommand OpenDocCommand { get; }

        public bool CashoutRequiresDeposit
        {
            get => cashoutRequiresDeposit;
            set => SetPropertyValue(ref cashoutRequiresDeposit, value);
        }

        // Payment means limits
        public bool PaymentMeansLimitsEnabled
        {
            set => SetPropertyValue(ref paymentMeansLimitsEnabled, value);
            get => paymentMeansLimitsEnabled;
        }
        
        public bool ForbidToModifyPaymentMeans
        {
            set => SetPropertyValue(ref forbidToModifyPaymentMeans, value);
            get => forbidToModifyPaymentMeans;
        }

        public bool ForbidDuplicatedPaymentMeans
        {
            set => SetPropertyValue(ref forbidDuplicatedPaymentMeans, value);
            get => forbidDuplicatedPaymentMeans;
        }

        public bool LimitMaximumPaymentMeans
        {
            set
            {
                // MaximumPaymentMeans is revalidated when this flag flips, because its zero check
                // applies only while the flag is on.
                if (SetPropertyValue(ref limitMaximumPaymentMeans, value))
                {
                    Validate(nameof(MaximumPaymentMeans));
                }
            }
            get => limitMaximumPaymentMeans;
        }

        public long MaximumPaymentMeans
        {
            set => SetPropertyValue(ref maximumPaymentMeans, value);
            get => maximumPaymentMeans;
        }

        // Email notifications
        public bool EmailNotificationsEnabled
        {
            get => emailNotificationsEnabled;
            set => SetPropertyValue(ref emailNotificationsEnabled, value);
        }

        public MessageTemplatesViewModel PlayerApprovedViewModel
        {
            get => playerApprovedViewModel;
            private set => SetPropertyValue(ref playerApprovedViewModel, value);
        }

        public bool FailedTemplatesEnabled
        {
            get => failedTemplatesEnabled;
            set => SetPropertyValue(ref failedTemplatesEnabled, value);
        }

        public MessageTemplatesViewModel PlayerFailedViewModel
        {
            get => playerFailedViewModel;
            private set => SetPropertyValue(ref playerFailedViewModel, value);
        }

        private void CheckNames()
        {
            // Example: Name Foo with TypeName Foo gives false; renaming to Bar gives true.
            CustomName = Name != TypeName;
        }

        private void OnLoadCompleted(bool isLoaded)
        {
            if (!isLoaded)
            {
                return;
            }

            // Name is set before TypeName, so CustomName reflects both loaded names only after the
            // TypeName line.
            var settings = bean.Settings;

            UploadImageViewModel.Image = settings.Logo;
            Name = settings.PaymentSystemName;
            TypeName = settings.PaymentSystemTypeName;
            IsEnabled = settings.Enabled;
            DepositsAreSupported = settings.DepositsAreSupported;
            WithdrawalsAreSupported = settings.WithdrawalsAreSupported;
            // First throws if the settings carry no face entries, so at least one face is
            // expected; the first one becomes the selected face.
            FaceSettingsViewModelList = FaceSettingsViewModel.Create(settings.FaceSettingsList);
            FaceSettingsViewModel = FaceSettingsViewModelList.First();
            AvailableCurrencyCodes = new ObservableCollection<CurrencyCode>(settings.AvailableCurrencies);
            EnabledCurrencyCodes = settings.EnabledCurrencies;
            // && binds tighter than ||, so limits show when deposits are supported and either
            // deposit limits are available or both the deposits feature and transaction fees are.
            // Example: no DEPOSIT_LIMITS, with DEPOSITS and fees present, gives true; with fees
            // absent it gives false.
            DepositLimitsVisible = DepositsAreSupported &&
                                   (DepositLimitsEnabled ||
                                    bean.AvailableFeatures.Contains(DEPOSITS) && TransactionFeesEnabled);
            CashoutRequiresDeposit = settings.CashoutRequiresDeposit;

            SetPaymentMeansLimits(settings.PaymentMeansLimits);
            SetEmailNotifications(settings);
        }

        private void SetPaymentMeansLimits(BLPaymentMeansLimits limits)
        {
            // Null limits switch the section off and leave the other limit fields as they were.
            PaymentMeansLimitsEnabled = limits != null;
            if (limits == null)
            {
                return;
            }

            PaymentMeansLimitsEnabled = true;
            ForbidToModifyPaymentMeans = limits.ForbidToModifyPaymentMeans;
            ForbidDuplicatedPaymentMeans = limits.ForbidDuplicatedPaymentMeans;
            // A stored maximum of 0 means no limit: 0 turns the checkbox off, while 5 turns it on
            // and shows 5.
            LimitMaximumPaymentMeans = limits.MaxPaymentMeansPerPlayer > 0;
            MaximumPaymentMeans = limits.MaxPaymentMeansPerPlayer;
        }

        private void SetEmailNotifications(BLPaymentSystemSettings settings)
        {
            // Notifications need both template infos on the settings and the email feature;
            // otherwise the template view models stay unassigned.
            EmailNotificationsEnabled = settings.PaymentSystemTemplatesInfos.Any() &&
                                        bean.AvailableFeatures.Contains(EMAIL_NOTIFICATION);

            if (!EmailNotificationsEnabled)
            {
                return;
            }

            var templates = bean.EmailTemplateTypes;
            var viewModels = bean.MessageTemplatesViewModels;

            PlayerApprovedViewModel = viewModels[templates.PlayerDepositApproved];
            FailedTemplatesEnabled = settings.FailedDepositEmailTemplatesAreSupported;

            // Without failed-deposit template support, PlayerFailedViewModel is not assigned and
            // keeps its previous value.
            if (FailedTemplatesEnabled)
            {
                PlayerFailedViewModel = viewModels[templates.PlayerDepositFailed];
            }
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(EnabledCurrencyCodes))
            { 
                // A null or empty currency selection fails validation.
                if (EnabledCurrencyCodes == null || EnabledCurrencyCodes.Count == 0)
                {
                    yield return new ValidationError("At least one currency must be selected");
                }
            }

            // Zero is rejected only while the limit is on; with the limit off any value passes,
            // because Save stores 0 anyway.
            if (propertyName == nameof(MaximumPaymentMeans) && LimitMaximumPaymentMeans && MaximumPaymentMeans == 0)
            {
                yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
            }
        }

        protected override Task Save()
        {
            var settings = bean.Settings;

            // Writes go straight into the loaded settings object, so the bean holds them before
            // bean.Save runs.
            settings.Logo = UploadImageViewModel.Image;
            settings.PaymentSystemName = Name;
            settings.Enabled = IsEnabled;
            settings.EnabledCurrencies = EnabledCurrencyCodes;
            settings.CashoutRequiresDeposit = CashoutRequiresDeposit;

            // Each face writes its own property values into its settings entry before the bean
            // saves.
            foreach (var faceSettingsViewModel in FaceSettingsViewModelList)
            {
                faceSettingsViewModel.SaveSettings();
            }

            // Limits are written only while the section is enabled; otherwise the settings keep
            // their limits object as loaded.
            if (PaymentMeansLimitsEnabled)
            {
                var limits = settings.PaymentMeansLimits;
                
                limits.ForbidToModifyPaymentMeans = ForbidToModifyPaymentMeans;
                limits.ForbidDuplicatedPaymentMeans = ForbidDuplicatedPaymentMeans;
                // An unchecked limit stores 0, the same value SetPaymentMeansLimits reads back as
                // unchecked; for example, a maximum of 5 with the checkbox off saves 0.
                limits.MaxPaymentMeansPerPlayer = LimitMaximumPaymentMeans ? MaximumPaymentMeans : 0;
            }

            bean.Save();

            // All work here is done synchronously; the returned task is already complete.
            return Task.CompletedTask;
        }
    }
}
