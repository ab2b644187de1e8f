/*
 * The flipout variant of the windfall option-checked message. It carries only the inherited
 * checked flag.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Messages
{
    internal class FlipoutOptionCheckedMessage : WindfallOptionCheckedMessage
    {
        public FlipoutOptionCheckedMessage(bool optionChecked) : base(optionChecked) { }
    }
}
