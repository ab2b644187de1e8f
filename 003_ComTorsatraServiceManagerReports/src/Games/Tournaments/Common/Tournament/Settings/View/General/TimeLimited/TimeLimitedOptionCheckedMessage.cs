namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.TimeLimited
{
    internal class TimeLimitedOptionCheckedMessage : BaseTournamentSettingOptionCheckedMessage
    {
        /// <summary>
        /// Tells other panels whether the time-limited play option is checked.
        /// </summary>
        public TimeLimitedOptionCheckedMessage(bool optionChecked)
            : base(TounamentSettingOptionType.TimeLimited, optionChecked)
        {
        }
    }
}
