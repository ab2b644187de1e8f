namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.LateRegistrationProtection
{
    internal class LateRegistrationProtectionCheckedMessage : BaseTournamentSettingOptionCheckedMessage
    {
        /// <summary>
        /// Tells other panels whether the late registration protection option is checked.
        /// </summary>
        public LateRegistrationProtectionCheckedMessage(bool optionChecked)
            : base(TounamentSettingOptionType.LateRegistrationProtection, optionChecked)
        {
        }
    }
}
