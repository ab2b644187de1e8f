namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.DealMaking
{
    internal class DealMakingCheckedMessage : BaseTournamentSettingOptionCheckedMessage
    {
        /// <summary>
        /// Tells other panels whether the deal making option is checked.
        /// </summary>
        public DealMakingCheckedMessage(bool optionChecked)
            : base(TounamentSettingOptionType.DealMaking, optionChecked)
        {
        }
    }
}
