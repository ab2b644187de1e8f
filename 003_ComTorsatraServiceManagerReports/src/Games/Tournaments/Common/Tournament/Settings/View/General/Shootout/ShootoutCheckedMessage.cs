namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Shootout
{
    internal class ShootoutCheckedMessage : BaseTournamentSettingOptionCheckedMessage
    {
        /// <summary>
        /// Tells other panels whether the shootout option is checked.
        /// </summary>
        public ShootoutCheckedMessage(bool optionChecked)
            : base(TounamentSettingOptionType.Shootout, optionChecked)
        {
        }
    }
}
