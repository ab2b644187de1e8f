namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Entries
{
    internal class MultiEntryCheckedMessage : BaseTournamentSettingOptionCheckedMessage
    {
        /// <summary>
        /// Tells other panels whether the multi-entry option is checked.
        /// </summary>
        public MultiEntryCheckedMessage(bool optionChecked)
            : base(TounamentSettingOptionType.MultiEntry, optionChecked)
        {
        }
    }
}
