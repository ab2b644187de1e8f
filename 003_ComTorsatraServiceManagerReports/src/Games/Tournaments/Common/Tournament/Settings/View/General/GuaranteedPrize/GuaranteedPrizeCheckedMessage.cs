namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.GuaranteedPrize
{
    internal class GuaranteedPrizeCheckedMessage : BaseTournamentSettingOptionCheckedMessage
    {
        /// <summary>
        /// Tells other panels whether a prize pool is guaranteed.
        /// </summary>
        public GuaranteedPrizeCheckedMessage(bool optionChecked)
            : base(TounamentSettingOptionType.GuaranteedPrize, optionChecked)
        {
        }
    }
}
