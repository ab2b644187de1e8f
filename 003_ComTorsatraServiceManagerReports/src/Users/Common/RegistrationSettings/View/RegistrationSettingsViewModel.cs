/*
 * Edits the registration settings held by a bean and writes them back. The constructor copies the
 * feature flags, builds the commands and subscribes to the bean's load and save events, with
 * IsLoading set until loading ends. When the bean reports a load, Init runs on the UI dispatcher
 * and copies the settings into bindable properties. It also builds the profile field view models,
 * which share one messenger. The feature flags decide which settings are read in Init and written
 * in Save. Validation covers the avatar pack choice and the phone verification setup; message
 * edits are written into the bean as soon as their dialog saves.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Find;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Mvvm;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;

using DelegateCommand = DevExpress.Mvvm.DelegateCommand;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings.View;

internal class RegistrationSettingsViewModel : AsyncSaveViewModel {
    private readonly RegistrationSettingsBean bean;
    private string faces;
    private ObservableCollection<ProfileFieldViewModel> profileFieldViewModelList;
    private EmailFieldViewModel emailFieldViewModel;

    private PhoneFieldViewModel phoneFieldViewModel;

    private bool isEmailVerificationEnabled;
    private bool isRequiredOnRegistration;

    private bool isPhoneVerificationEnabled;

    private bool isSsnVerificationEnabled;

    private bool isAddressVerificationEnabled;

    private BLBaseGUID passwordStrength;
    private int minPasswordLength;

    private bool setRandomAvatar;
    private ObservableCollection<GuidItemViewModel> avatarPackList;
    private IReadOnlyList<BLBaseGUID> avatarPackIds;

    public RegistrationSettingsViewModel(RegistrationSettingsBean bean) {
        this.bean = bean;

        EmailNotificationFeatureEnabled = bean.EmailNotificationFeatureEnabled;
        SmsNotificationFeatureEnabled = bean.SmsNotificationFeatureEnabled;
        SsnFeatureEnabled = bean.SsnFeatureEnabled;
        AvatarFeatureEnabled = bean.AvatarFeatureEnabled;

        // Each docs command opens its own documentation page, passing the bean's web doc page URL.
        OpenEmailDocsCommand =
            new DelegateCommand(() => WebDocPages.DOCS_URL_TBD_LINK_154086_2.Open(bean.WebDocPageUrl));
        OpenPhoneDocsCommand =
            new DelegateCommand(() => WebDocPages.DOCS_URL_TBD_LINK_154086_3.Open(bean.WebDocPageUrl));
        OpenSsnDocsCommand = new DelegateCommand(() => WebDocPages.DOCS_URL_TBD_LINK_154086_4.Open(bean.WebDocPageUrl));
        OpenAddressDocsCommand =
            new DelegateCommand(() => WebDocPages.DOCS_URL_TBD_LINK_154086_5.Open(bean.WebDocPageUrl));
        OpenAvatarDocsCommand =
            new DelegateCommand(() => WebDocPages.DOCS_URL_TBD_LINK_154086_6.Open(bean.WebDocPageUrl));

        EditNewPlayerEmailTemplateCommand =
            new DelegateCommand(() => bean.EditTemplate(bean.Options.PlayerEmailConfirmationNewPlayerTemplateId));
        EditExistingPlayerEmailTemplateCommand =
            new DelegateCommand(() =>
                bean.EditTemplate(bean.Options.PlayerEmailConfirmationExistingPlayerTemplateId));

        EditNewPlayerSmsMessageCommand = new DelegateCommand(EditNewPlayerSmsMessage);
        EditExistingPlayerSmsMessageCommand = new DelegateCommand(EditExistingPlayerSmsMessage);
        EditSsnPromptMessageCommand = new DelegateCommand(EditSsnPromptMessage);
        EditAddressPromptMessageCommand = new DelegateCommand(EditAddressPromptMessage);

        PasswordStrengthList = ComboUtils.GetGuidItemViewModels(bean.PasswordStrengthThreshold);

        // IsLoading is raised before the load handler is attached, so email changes made while
        // Init copies settings don't force field statuses.
        IsLoading = true;
        bean.OnLoad += OnLoad;
        bean.OnSave += OnSave;
    }

    public bool EmailNotificationFeatureEnabled { get; }
    public bool SmsNotificationFeatureEnabled { get; }
    public bool SsnFeatureEnabled { get; set; }

    public bool AvatarFeatureEnabled { get; }

    public string Faces {
        get => faces;
        private set => SetPropertyValue(ref faces, value);
    }

    public ObservableCollection<ProfileFieldViewModel> ProfileFieldViewModelList {
        get => profileFieldViewModelList;
        set => SetPropertyValue(ref profileFieldViewModelList, value);
    }

    public bool IsEmailVerificationEnabled {
        get => isEmailVerificationEnabled;
        set {
            // OnEmailSettingsChanged runs only when SetPropertyValue reports a change, so setting
            // the same value again does nothing.
            if (SetPropertyValue(ref isEmailVerificationEnabled, value)) {
                OnEmailSettingsChanged();
            }
        }
    }

    public bool IsRequiredOnRegistration {
        get => isRequiredOnRegistration;
        set {
            if (SetPropertyValue(ref isRequiredOnRegistration, value)) {
                OnEmailSettingsChanged();
            }
        }
    }

    public ICommand OpenEmailDocsCommand { get; }

    public ICommand EditNewPlayerEmailTemplateCommand { get; }
    public ICommand EditExistingPlayerEmailTemplateCommand { get; }

    public bool IsPhoneVerificationEnabled {
        get => isPhoneVerificationEnabled;
        set => SetPropertyValue(ref isPhoneVerificationEnabled, value);
    }

    public ICommand OpenPhoneDocsCommand { get; }

    public ICommand EditNewPlayerSmsMessageCommand { get; }
    public ICommand EditExistingPlayerSmsMessageCommand { get; }

    public bool IsSsnVerificationEnabled {
        get => isSsnVerificationEnabled;
        set => SetPropertyValue(ref isSsnVerificationEnabled, value);
    }

    public ICommand OpenSsnDocsCommand { get; }
    public ICommand EditSsnPromptMessageCommand { get; }

    public bool IsAddressVerificationEnabled {
        get => isAddressVerificationEnabled;
        set => SetPropertyValue(ref isAddressVerificationEnabled, value);
    }

    public ICommand OpenAddressDocsCommand { get; }

    public ICommand EditAddressPromptMessageCommand { get; }

    public ObservableCollection<GuidItemViewModel> PasswordStrengthList { get; }

    public BLBaseGUID PasswordStrength {
        get => passwordStrength;
        set => SetPropertyValue(ref passwordStrength, value);
    }

    public int MinPasswordLength {
        get => minPasswordLength;
        set => SetPropertyValue(ref minPasswordLength, value);
    }

    public bool SetRandomAvatar {
        get => setRandomAvatar;
        set {
            if (SetPropertyValue(ref setRandomAvatar, value)) {
                // ValidateAvatarPacks returns nothing while SetRandomAvatar is off, so turning it
                // on or off must re-run the AvatarPackIds check.
                Validate(nameof(AvatarPackIds));
            }
        }
    }

    public ICommand OpenAvatarDocsCommand { get; }

    public ObservableCollection<GuidItemViewModel> AvatarPackList {
        get => avatarPackList;
        set => SetPropertyValue(ref avatarPackList, value);
    }

    public IReadOnlyList<BLBaseGUID> AvatarPackIds {
        get => avatarPackIds;
        set => SetPropertyValue(ref avatarPackIds, value);
    }

    /// <summary>
    /// The field is required only when both flags are on; for example, verification on with
    /// required off gives false. The flag always reaches the email field, but statuses are forced
    /// only after loading. Turning it off leaves the current statuses as they are.
    /// </summary>
    private void OnEmailSettingsChanged() {
        // There is no email field when the loaded fields contain none, and before Init has run.
        if (emailFieldViewModel == null) {
            return;
        }

        bool required = IsEmailVerificationEnabled && IsRequiredOnRegistration;

        emailFieldViewModel.SetRequiredOnRegistration(required);
        if (IsLoading) {
            return;
        }

        if (required) {
            emailFieldViewModel.RegistrationStatus = FieldStatus.Required;
            emailFieldViewModel.ProfileStatus = FieldStatus.NotEditable;
        }
    }

    /// <summary>
    /// Dispatcher.Invoke runs Init on the UI thread and blocks the caller until it ends, so the
    /// bound collections are created on the dispatcher thread.
    /// </summary>
    private void OnLoad(bool isLoaded) {
        Application.Current.Dispatcher.Invoke(() => { Init(isLoaded); });
    }

    private void Init(bool isLoaded) {
        // A failed load closes the view and leaves every setting unset.
        if (!isLoaded) {
            Close();
            return;
        }

        var s = bean.RegistrationSettings;

        Faces = s.Faces;

        // The messenger is passed to every field view model made by the factory. A phone field
        // status change posted there re-runs the phone verification check, whose warning depends
        // on that field's statuses.
        var messenger = new Messenger();

        messenger.Register<PhoneFieldStatusChangedMessage>(this,
            _ => { Validate(nameof(IsPhoneVerificationEnabled)); });

        var factory = new ProfileFieldViewModelFactory(bean);

        ProfileFieldViewModelList = new ObservableCollection<ProfileFieldViewModel>(
            factory.Create(s.RegistrationFields, messenger));

        // SingleOrDefault gives null when there is no such field and throws when there are two or
        // more. A null field makes OnEmailSettingsChanged return early and skips the phone status
        // warning.
        emailFieldViewModel = ProfileFieldViewModelList.OfType<EmailFieldViewModel>().SingleOrDefault();
        phoneFieldViewModel = ProfileFieldViewModelList.OfType<PhoneFieldViewModel>().SingleOrDefault();

        // A setting whose feature is off is neither read here nor written in Save, so its stored
        // value stays untouched.
        if (EmailNotificationFeatureEnabled) {
            // IsLoading is still true here, so these setters only pass the required flag to the
            // email field and don't change its statuses.
            IsEmailVerificationEnabled = s.EmailConfirmation;
            IsRequiredOnRegistration = s.EmailActivation;
        }

        if (SmsNotificationFeatureEnabled) {
            IsPhoneVerificationEnabled = s.PhoneVerification;
        }

        if (SsnFeatureEnabled) {
            IsSsnVerificationEnabled = s.SsnVerification;
        }

        IsAddressVerificationEnabled = s.AddressVerification;

        PasswordStrength = s.PasswordStrengthThreshold;
        MinPasswordLength = s.MinPasswdLength;

        if (AvatarFeatureEnabled) {
            // The packs are mapped from id to name for the combo items; ToDictionary throws if two
            // packs share an Id.
            var packs = bean.AvatarPacks.Values.ToDictionary(pack => pack.Id, pack => pack.Name);
            AvatarPackList = ComboUtils.GetGuidItemViewModels(packs);

            AvatarPackIds = s.AvatarsPacks.Select(pack => pack.Id).ToList();
            // Random avatars count as enabled when the saved settings list at least one pack.
            // Setting the property also validates the loaded pack ids.
            SetRandomAvatar = AvatarPackIds.Any();
        }

        // From here on, turning email verification and its requirement on forces the email field's
        // statuses.
        IsLoading = false;
    }

    /// <summary>
    /// The window is not modal. Its Saved handler writes the messages into the bean's settings at
    /// once, not on Save, then re-runs the phone check that tests whether the message arrays are
    /// empty.
    /// </summary>
    private void EditNewPlayerSmsMessage() {
        var viewModel =
            new EditSmsMessageViewModel(
                bean.Languages,
                bean.Options.DefaultLanguageCode,
                bean.RegistrationSettings.SmsMessagesForNewPlayers,
                bean.SmsTemplateIdFeatureEnabled
            ) {
                Title = "Edit SMS message for new players",
            };

        viewModel.Saved += _ => {
            bean.RegistrationSettings.SmsMessagesForNewPlayers = viewModel.Messages.GetMessages();
            Validate(nameof(IsPhoneVerificationEnabled));
        };
        new EditSmsMessageWindow(viewModel).Show();
    }

    /// <summary>
    /// Same flow as the new player SMS editor, but for the existing player messages.
    /// </summary>
    private void EditExistingPlayerSmsMessage() {
        var viewModel = new EditSmsMessageViewModel(
            bean.Languages,
            bean.Options.DefaultLanguageCode,
            bean.RegistrationSettings.SmsMessagesForExistingPlayers,
            bean.SmsTemplateIdFeatureEnabled
        ) {
            Title = "Edit SMS message for existing players",
        };

        viewModel.Saved += _ => {
            bean.RegistrationSettings.SmsMessagesForExistingPlayers = viewModel.Messages.GetMessages();
            Validate(nameof(IsPhoneVerificationEnabled));
        };
        new EditSmsMessageWindow(viewModel).Show();
    }

    /// <summary>
    /// The SSN prompt dialog writes its content straight into the bean's settings when it saves; no
    /// validation depends on it.
    /// </summary>
    private void EditSsnPromptMessage() {
        var viewModel =
            new EditPromptMessageViewModel(
                bean.Languages,
                bean.Options.DefaultLanguageCode,
                bean.RegistrationSettings.SsnPromptMessages) {
                Title = "Edit SSN prompt message",
            };

        viewModel.Saved += _ => {
            bean.RegistrationSettings.SsnPromptMessages = viewModel.Messages.GetContent();
        };
        new EditPromptMessageWindow(viewModel).Show();
    }

    private void EditAddressPromptMessage() {
        var viewModel =
            new EditPromptMessageViewModel(
                bean.Languages,
                bean.Options.DefaultLanguageCode,
                bean.RegistrationSettings.AddressPromptMessages) {
                Title = "Edit Address prompt message",
            };

        // Unlike the SSN prompts, the content is copied into a new dictionary before it is stored.
        viewModel.Saved += _ => {
            bean.RegistrationSettings.AddressPromptMessages = viewModel.Messages.GetContent()
                .ToDictionary(item => item.Key, item => item.Value);
        };
        new EditPromptMessageWindow(viewModel).Show();
    }

    /// <summary>
    /// Copies the view state into the bean's settings and calls bean.Save synchronously, so the
    /// returned task is already complete. Each field view model finds its settings field by Name
    /// and writes both status ids.
    /// </summary>
    protected override Task Save() {
        var s = bean.RegistrationSettings;

        foreach (var viewModel in ProfileFieldViewModelList) {
            RegistrationSettingsField field = s.RegistrationFields[viewModel.Name];

            field.RegistrationStatus = viewModel.RegistrationStatusId;
            field.ProfileStatus = viewModel.ProfileStatusId;
        }

        if (EmailNotificationFeatureEnabled) {
            s.EmailConfirmation = IsEmailVerificationEnabled;
            s.EmailActivation = IsRequiredOnRegistration;
        }

        if (SmsNotificationFeatureEnabled) {
            s.PhoneVerification = IsPhoneVerificationEnabled;
        }

        if (SsnFeatureEnabled) {
            s.SsnVerification = IsSsnVerificationEnabled;
        }

        s.AddressVerification = IsAddressVerificationEnabled;

        s.PasswordStrengthThreshold = PasswordStrength;
        s.MinPasswdLength = MinPasswordLength;

        if (AvatarFeatureEnabled) {
            // With random avatars off, the pack list is set to default, which is null for a list.
            // With them on, each chosen id is resolved through the bean's pack map.
            s.AvatarsPacks = SetRandomAvatar
                ? AvatarPackIds.Select(id => bean.AvatarPacks[id]).ToList()
                : default;
        }

        bean.Save();

        return Task.CompletedTask;
    }

    /// <summary>
    /// Only AvatarPackIds and IsPhoneVerificationEnabled have rules; any other property name yields
    /// no errors.
    /// </summary>
    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName) {
        if (propertyName == nameof(AvatarPackIds)) {
            ValidationError error = ValidateAvatarPacks();
            if (error != null) {
                yield return error;
            }
        }

        if (propertyName == nameof(IsPhoneVerificationEnabled)) {
            foreach (ValidationError error in ValidatePhoneVerification()) {
                yield return error;
            }
        }
    }

    /// <summary>
    /// Returns at most one error, whose lines are joined by CRLF. For example, pack A in Draft and
    /// pack B Deleted give "A are not published", then a line with B's id followed by "are
    /// deleted". Not-published packs are listed by name, deleted ones by id.
    /// </summary>
    private ValidationError ValidateAvatarPacks() {
        if (!SetRandomAvatar) {
            return null;
        }

        // An empty or null selection is an error only while random avatars are enabled.
        if (AvatarPackIds == null || AvatarPackIds.Count == 0) {
            return new ValidationError(Resources.VALUE_CANT_BE_EMPTY);
        }

        // Each selected id is looked up in the bean's pack map.
        List<AvatarsPackItem> packs = AvatarPackIds
            .Select(id => bean.AvatarPacks[id])
            .ToList();

        List<string> notPublished = packs
            .Where(pack => pack.Status == AvatarsPackStatus.Draft || pack.Status == AvatarsPackStatus.Archived)
            .Select(pack => pack.Name)
            .ToList();

        List<BLBaseGUID> deleted = packs
            .Where(pack => pack.Status == AvatarsPackStatus.Deleted)
            .Select(pack => pack.Id)
            .ToList();

        var errorList = new List<string>();
        if (notPublished.Any()) {
            errorList.Add(string.Join(", ", notPublished) + " are not published");
        }

        if (deleted.Any()) {
            errorList.Add(string.Join(", ", deleted) + " are deleted");
        }

        if (errorList.Count == 0) {
            return null;
        }

        return new ValidationError(string.Join("\r\n", errorList));
    }

    /// <summary>
    /// Yields one error for each empty SMS message array. It then adds a warning when a phone field
    /// exists but is not required on both the registration and profile forms.
    /// </summary>
    private IEnumerable<ValidationError> ValidatePhoneVerification() {
        if (!IsPhoneVerificationEnabled) {
            yield break;
        }

        BLEditRegistrationSettings settings = bean.RegistrationSettings;

        if (settings.SmsMessagesForNewPlayers.Length == 0) {
            yield return new ValidationError("SMS message for new players is not set");
        }

        if (settings.SmsMessagesForExistingPlayers.Length == 0) {
            yield return new ValidationError("SMS message for existing players is not set");
        }

        if (this.phoneFieldViewModel == null) {
            yield break;
        }

        // Only the status Required counts; any other status on a form puts that form in the
        // warning.
        bool requiredOnRegistration = this.phoneFieldViewModel.RegistrationStatus == FieldStatus.Required;
        bool requiredOnProfile = this.phoneFieldViewModel.ProfileStatus == FieldStatus.Required;

        if (requiredOnRegistration && requiredOnProfile) {
            yield break;
        }

        var requiredMissingForms = new List<string>();
        if (!requiredOnRegistration) {
            // nameof gives the member name, so the forms read "Registration" and "Profile". For
            // example, Required on registration only gives "...not required in Profile form", and
            // neither gives "Registration and Profile".
            requiredMissingForms.Add(nameof(FieldCodeId.Registration));
        }

        if (!requiredOnProfile) {
            requiredMissingForms.Add(nameof(FieldCodeId.Profile));
        }

        var requiredMissingFormsAsString = string.Join(@" and ", requiredMissingForms);

        var errorMessage =
            @$"Players may not verify phone number because field is not required in {requiredMissingFormsAsString} form";

        // The problem is raised with ErrorType.Warning rather than as a plain error.
        yield return new ValidationError(ErrorType.Warning, errorMessage, false, false);
    }
}
