/*
 * Announces on the messenger whether the Rebuys tournament option is checked, tagging the message
 * with the Rebuys option type.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Rebuys
{
    internal class RebuysCheckedMessage : BaseTournamentSettingOptionCheckedMessage
    {
        public RebuysCheckedMessage(bool optionChecked) : base(TounamentSettingOptionType.Rebuys, optionChecked)
        {
        }
    }
}
