using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings;

/// <summary>
/// How a profile field is shown on a form.
/// </summary>
internal enum FieldStatus {
    Required,

    Optional,

    NotEditable,

    Hidden
}

/// <summary>
/// The forms a profile field is shown on.
/// </summary>
internal enum FieldCodeId {
    Registration,

    Profile
}

/// <summary>
/// Maps the field statuses to the server's ids and back.
/// </summary>
internal class FieldStatusEnumConverter : GuidEnumConverter<FieldStatus> {
    public FieldStatusEnumConverter(BLRegistrationFieldStatusIds ids) : base(new Dictionary<FieldStatus, BLBaseGUID> {
        { FieldStatus.Required, ids.Required },
        { FieldStatus.Optional, ids.Optional },
        { FieldStatus.NotEditable, ids.NotEditable },
        { FieldStatus.Hidden, ids.Hidden }
    }) {
    }
}
