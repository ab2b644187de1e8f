using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings;

/// <summary>
/// A field of the player's profile and how it is shown on the registration and the profile
/// form, by the server's ids of FieldStatus.
/// </summary>
internal class RegistrationSettingsField {
    public const string EMAIL = "email";
    public const string PHONE = "phone";

    public RegistrationSettingsField(TRegistrationField transport) {
        Name = transport.name;
        RegistrationStatus = transport.registrationStatus.GetBaseGUID();
        ProfileStatus = transport.profileStatus.GetBaseGUID();
    }

    public string Name { get; }

    public BLBaseGUID RegistrationStatus { get; set; }

    public BLBaseGUID ProfileStatus { get; set; }

    public TRegistrationField CreateTransport() {
        return new TRegistrationField { name = Name, registrationStatus = RegistrationStatus.PrepareGuid(), profileStatus = ProfileStatus.PrepareGuid() };
    }
}
