/*
 * Messenger notice that the bounty jackpot option was checked or unchecked, tagged with the
 * BountyJackpot option type.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Bounty
{
    internal class BountyJackpotCheckedMessage : BaseTournamentSettingOptionCheckedMessage
    {
        public BountyJackpotCheckedMessage(bool optionChecked)
        : base(TounamentSettingOptionType.BountyJackpot, optionChecked)
        {
        }
    }
}
