namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Addon
{
    internal class AddonCheckedMessage : BaseTournamentSettingOptionCheckedMessage
    {
        /// <summary>
        /// Tells other panels whether the add-ons option is checked.
        /// </summary>
        public AddonCheckedMessage(bool optionChecked)
            : base(TounamentSettingOptionType.Addon, optionChecked)
        {
        }
    }
}
