/*
 * An abstract base for the windfall option-checked messages, so only subclasses can be created.
 * OptionChecked is fixed at construction. JackpotOptionCheckedMessage repeats this shape without
 * deriving from it.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Messages
{
    internal abstract class WindfallOptionCheckedMessage
    {
        protected WindfallOptionCheckedMessage(bool optionChecked)
        {
            OptionChecked = optionChecked;
        }

        public bool OptionChecked { get; }
    }
}
