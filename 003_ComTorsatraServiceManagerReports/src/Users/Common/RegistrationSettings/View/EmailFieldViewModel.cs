namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings.View;

/// <summary>
/// The email field: while the email must be verified on registration, its registration status
/// can't be changed.
/// </summary>
internal class EmailFieldViewModel : ProfileFieldViewModel {
    private bool isRequiredOnRegistration;

    public EmailFieldViewModel(RegistrationSettingsField field, FieldStatusEnumConverter converter) : base(field, converter) {
    }

    /// <summary>
    /// Whether the registration form must ask for the email, so its status is fixed.
    /// </summary>
    public bool IsRequiredOnRegistration {
        get => isRequiredOnRegistration;
        private set => SetPropertyValue(ref isRequiredOnRegistration, value);
    }

    public bool IsRegistrationStatusEditable => !IsRequiredOnRegistration;

    public void SetRequiredOnRegistration(bool required) {
        IsRequiredOnRegistration = required;
        OnPropertyChanged(nameof(IsRegistrationStatusEditable));
    }
}
