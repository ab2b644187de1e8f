/*
 * An immutable message saying whether an option is enabled. Unlike the option-checked messages, it
 * stands alone with no base class.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Messages
{
    public class OptionEnabledMessage
    {
        public bool IsOptionEnabled { get; }

        public OptionEnabledMessage(bool isOptionEnabled)
        {
            IsOptionEnabled = isOptionEnabled;
        }
    }
}
