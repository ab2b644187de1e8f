using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings.View;

/// <summary>
/// The phone field: a change of its statuses is announced, since phone verification depends on
/// them.
/// </summary>
internal class PhoneFieldViewModel : ProfileFieldViewModel {
    private readonly IMessenger messenger;

    public PhoneFieldViewModel(RegistrationSettingsField field, FieldStatusEnumConverter converter, IMessenger messenger) : base(field, converter) {
        this.messenger = messenger;
    }

    protected override void OnStatusChanged() {
        messenger.Send(new PhoneFieldStatusChangedMessage());
    }
}

/// <summary>
/// Tells that the phone field's registration or profile status changed.
/// </summary>
internal class PhoneFieldStatusChangedMessage {
}
