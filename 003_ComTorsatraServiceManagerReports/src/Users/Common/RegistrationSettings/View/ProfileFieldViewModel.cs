/*
 * Holds one profile field's two display statuses, one for registration and one for the profile
 * form. It converts the field's status ids to enum values when created and converts them back to
 * ids when read. Status changes raise an overridable hook.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings.View;

/// <summary>
/// A profile field of the registration settings: how it is shown on the registration and on the
/// profile form.
/// </summary>
internal class ProfileFieldViewModel : BaseViewModel {
    private readonly FieldStatusEnumConverter converter;
    private FieldStatus registrationStatus;
    private FieldStatus profileStatus;

    public ProfileFieldViewModel(RegistrationSettingsField field, FieldStatusEnumConverter converter) {
        this.converter = converter;
        Name = field.Name;
        // The converter turns the field's stored status ids into enum values here, and turns them
        // back into ids in RegistrationStatusId and ProfileStatusId.
        registrationStatus = converter.CreateEnum(field.RegistrationStatus);
        profileStatus = converter.CreateEnum(field.ProfileStatus);
    }

    public string Name { get; }

    public FieldStatus RegistrationStatus {
        get => registrationStatus;
        set {
            // OnStatusChanged runs only when SetPropertyValue reports that the value changed, so
            // setting the same status again does nothing more.
            if (SetPropertyValue(ref registrationStatus, value)) {
                OnStatusChanged();
            }
        }
    }

    public FieldStatus ProfileStatus {
        get => profileStatus;
        set {
            if (SetPropertyValue(ref profileStatus, value)) {
                OnStatusChanged();
            }
        }
    }

    /// <summary>
    /// Recomputed from the current enum on every read, so it always reflects the latest edit.
    /// </summary>
    public BLBaseGUID RegistrationStatusId => converter.CreateId(RegistrationStatus);

    public BLBaseGUID ProfileStatusId => converter.CreateId(ProfileStatus);

    /// <summary>
    /// Empty here, so subclasses can react to an edit of either status.
    /// </summary>
    protected virtual void OnStatusChanged() {
    }
}
