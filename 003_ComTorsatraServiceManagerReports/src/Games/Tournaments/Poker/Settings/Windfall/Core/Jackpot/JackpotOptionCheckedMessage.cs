/*
 * Carries one immutable flag, set in the constructor, saying whether the jackpot option was
 * checked.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Jackpot
{
    internal class JackpotOptionCheckedMessage
    {
        public JackpotOptionCheckedMessage(bool optionChecked)
        {
            OptionChecked = optionChecked;
        }

        public bool OptionChecked { get; }

    }

}
