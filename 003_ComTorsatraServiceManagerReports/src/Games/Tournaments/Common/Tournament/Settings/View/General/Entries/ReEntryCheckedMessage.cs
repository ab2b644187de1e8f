namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Entries
{
    internal class ReEntryCheckedMessage : BaseTournamentSettingOptionCheckedMessage
    {
        /// <summary>
        /// Tells other panels whether the re-entry option is checked.
        /// </summary>
        public ReEntryCheckedMessage(bool optionChecked)
            : base(TounamentSettingOptionType.ReEntry, optionChecked)
        {
        }
    }
}
