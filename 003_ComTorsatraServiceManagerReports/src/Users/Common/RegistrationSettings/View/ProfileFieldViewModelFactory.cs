/*
 * Builds the profile field view models from the registration settings' fields, picking the email
 * or phone kind by field name and a plain one otherwise; all of them share one status converter
 * made from the server's field status ids.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings.View;

/// <summary>
/// Makes the view models of the profile fields: the email and phone fields get their own kinds.
/// </summary>
internal class ProfileFieldViewModelFactory {
    private readonly FieldStatusEnumConverter converter;

    public ProfileFieldViewModelFactory(RegistrationSettingsBean bean) {
        converter = new FieldStatusEnumConverter(bean.Constants.RegistrationFieldStatusIds);
    }

    public IEnumerable<ProfileFieldViewModel> Create(IReadOnlyDictionary<string, RegistrationSettingsField> fields, IMessenger messenger) {
        // ToList builds each view model once, so enumerating the result again returns the same
        // objects; only the phone field gets the messenger.
        return fields.Values.Select(field => field.Name switch {
            RegistrationSettingsField.EMAIL => new EmailFieldViewModel(field, converter),
            RegistrationSettingsField.PHONE => new PhoneFieldViewModel(field, converter, messenger),
            _ => new ProfileFieldViewModel(field, converter)
        }).ToList();
    }
}
