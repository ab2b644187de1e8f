/*
 * Defines the messenger messages for the late-registration option. The checked message reports the
 * checked state under the LateRegistration option type. The subclass also carries the chosen
 * late-registration type, given as a BLBaseGUID.
 */
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.LateRegistration
{
    class LateRegistrationCheckedMessage : BaseTournamentSettingOptionCheckedMessage
    {
        public LateRegistrationCheckedMessage(bool optionChecked) : base(TounamentSettingOptionType.LateRegistration, optionChecked)
        {
        }
    }

    class LateRegistrationTypeChangedMessage : LateRegistrationCheckedMessage
    {
        /// <summary>
        /// Only the checked flag goes to the base constructor; the type is stored in this class.
        /// </summary>
        public LateRegistrationTypeChangedMessage(BLBaseGUID lateRegistrationType, bool optionChecked) : base(optionChecked)
        {
            LateRegistrationType = lateRegistrationType;
        }

        public BLBaseGUID LateRegistrationType { get; }
    }
}
