/*
 * Backs an editing view for Iovation fraud-check settings: Load copies a BLIovationSettings
 * snapshot into bindable properties, and Save packs the edited values into BLIovationSettingsArgs
 * and sends them through IovationSettingsService. Certificate and private key bytes are never read
 * from the settings. They are held only in private fields filled by the two upload commands, and
 * they are sent as null when nothing was uploaded. Load must run before Save, because Save
 * enumerates CachingSettingsList, which Load creates. After the service replies,
 * OnExecuteCompleted passes the loaded flag both to the base save handling and to the service's
 * report refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.Reports.Common;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.IovationSettings
{
    internal class IovationSettingsViewModel : AsyncSaveViewModel, ILoadViewModel
    {
        private readonly BLIovationSettings settings;
        private readonly IovationSettingsService service;

        public IovationSettingsViewModel(BLIovationSettings settings, IovationSettingsService service)
        {
            this.settings = settings;
            this.service = service;
            // Both commands take the chosen file path as their parameter, and a null or empty path
            // sets the stored bytes back to null rather than keeping an earlier upload.
            UploadCertificateCommand = new DelegateCommand<string>(UploadCertificate);
            UploadPrivateKeyCommand = new DelegateCommand<string>(UploadPrivateKey);
        }

        public ICommand UploadCertificateCommand { get; }
        public ICommand UploadPrivateKeyCommand { get; }

        private bool enabled;

        public bool Enabled
        {
            get { return enabled; }
            set { SetPropertyValue(ref enabled, value); }
        }

        private string url;

        public string URL
        {
            get { return url; }
            set { SetPropertyValue(ref url, value); }
        }

        private string subscriberId;

        public string SubscriberId
        {
            get { return subscriberId; }
            set { SetPropertyValue(ref subscriberId, value); }
        }

        private string subscriberAccount;

        public string SubscriberAccount
        {
            get { return subscriberAccount; }
            set { SetPropertyValue(ref subscriberAccount, value); }
        }

        private string subscriberPasscode;

        public string SubscriberPasscode
        {
            get { return subscriberPasscode; }
            set { SetPropertyValue(ref subscriberPasscode, value); }
        }

        private string businessRule;

        public string BusinessRule
        {
            get { return businessRule; }
            set { SetPropertyValue(ref businessRule, value); }
        }

        /// <summary>
        /// Load fills this with an ObservableCollection copy of settings.DenialResults, and Save
        /// sends it as an array, or as null if the property was set to null.
        /// </summary>
        private IReadOnlyList<BLBaseGUID> selectedDenialResultsItem;

        public IReadOnlyList<BLBaseGUID> SelectedDenialResultsItem
        {
            get { return selectedDenialResultsItem; }
            set { SetPropertyValue(ref selectedDenialResultsItem, value); }
        }

        private ObservableCollection<GuidItemViewModel> possibleDenialItems;

        public ObservableCollection<GuidItemViewModel> PossibleDenialItems
        {
            get { return possibleDenialItems; }
            set { SetPropertyValue(ref possibleDenialItems, value); }
        }

        private ObservableCollection<CachingSettingsViewModel> cachingSettingsList;

        public ObservableCollection<CachingSettingsViewModel> CachingSettingsList
        {
            get { return cachingSettingsList; }
            set { SetPropertyValue(ref cachingSettingsList, value); }
        }

        /// <summary>
        /// These are plain auto-properties without change notification, so they show only what Load
        /// computed; a later upload does not change them.
        /// </summary>
        public string CertificateCaption { get; set; }

        public string PrivateKeyCaption { get; set; }

        /// <summary>
        /// Raw bytes from the upload commands; they stay null until a file is chosen, and Save
        /// passes them on unchanged.
        /// </summary>
        byte[] certificate;
        byte[] privateKey;

        private void UploadCertificate(string filePath)
        {
            certificate = GetFile(filePath);
        }

        private void UploadPrivateKey(string filePath)
        {
            privateKey = GetFile(filePath);
        }

        /// <summary>
        /// Reads the whole file into memory; exceptions from File.ReadAllBytes, such as a missing
        /// file, are not caught here.
        /// </summary>
        private static byte[] GetFile(string filePath)
        {
            return !string.IsNullOrEmpty(filePath) ? File.ReadAllBytes(filePath) : null;
        }

        public void Load()
        {
            BusinessRule = settings.RulesetName;
            Enabled = settings.CheckEnabled;
            URL = settings.URL;
            SubscriberId = settings.SubsriberId;
            SubscriberAccount = settings.SubsriberAccount;
            SubscriberPasscode = settings.SubscriberPassword;
            BusinessRule = settings.BuisnessRule;

            SelectedDenialResultsItem = new ObservableCollection<BLBaseGUID>(settings.DenialResults);

            var typesOfDenialReasons = AllDictionaries.Instance.GetDictionary("DYID_IOVATION_CHECK_DENIAL_RESULT_TYPES", settings.Server);
            PossibleDenialItems = ComboUtils.GetGuidItemViewModels(typesOfDenialReasons);

            // Each caching setting becomes a row view model, and the int cast cuts Expiration to
            // whole minutes, so 90.5 minutes shows as 90. The row's result type name is looked up
            // by ResultType in the result-type dictionary for the settings' server.
            var settingsViewModels = settings.CachingSettings.Select(iovationCachingSettings => new CachingSettingsViewModel(iovationCachingSettings.Enabled, (int)iovationCachingSettings.Expiration.TotalMinutes, iovationCachingSettings.ResultType, AllDictionaries.Instance.GetDictionary("DYID_IOVATION_CHECK_RESULT_TYPE", settings.Server)[iovationCachingSettings.ResultType]));
            
            CachingSettingsList = new ObservableCollection<CachingSettingsViewModel>(settingsViewModels);

            var localCertificateDate = TimeZoneManager.Instance.GetLocal(settings.CertificateNotAfter);

            // The expiration date appears only when the local time conversion returns a value;
            // otherwise the caption just says the certificate is specified.
            CertificateCaption = settings.CertificateIsSpecified
                ? (localCertificateDate.HasValue ? $"is specified (expiration date {localCertificateDate})" : "is specified")
                : "is not specified";

            PrivateKeyCaption = settings.PrivateKeyIsSpecified
                ? "is specified" : "is not specified";

        }

        protected override async Task Save()
        {
            // Cache rows convert back with TimeSpan.FromMinutes, so a row edited to 15 is saved as
            // a 15-minute expiration, and fractions dropped by Load are not restored.
            var parameters =
            new BLIovationSettingsArgs
            {
                RulesetName = BusinessRule,
                    Enable = Enabled,
                    URL = URL,
                    SubscriberId = SubscriberId,
                    SubscriberAccount = SubscriberAccount,
                    SubscriberPasscode = SubscriberPasscode,
                    SelectedDenialResults = SelectedDenialResultsItem?.ToArray(),
                    IovationCachingSettings = CachingSettingsList.Select(viewModel => new IovationCachingSettings(viewModel.CacheEnabled, TimeSpan.FromMinutes(viewModel.CacheTime), viewModel.CacheTypeId)).ToArray(),
                    Certificate = certificate,
                    PrivateKey = privateKey
            };

            var signedReportInfo = await service.UpdateIovationSettings(parameters);
            // Only IsLoaded is taken from the reply, and it is handed on as the outcome of the
            // save.
            OnExecuteCompleted(signedReportInfo.IsLoaded);
        }

        /// <summary>
        /// Derived view models can override this completion step; the base version reports the
        /// outcome through OnSave first and then passes the same flag to service.UpdateReport.
        /// </summary>
        protected virtual void OnExecuteCompleted(bool isLoaded)
        {
            OnSave(isLoaded);
            service.UpdateReport(isLoaded);
        }
    }
}
