/*
 * The all-in-or-fold variant of the windfall option-checked message. It adds nothing beyond the
 * inherited checked flag.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Messages
{
    internal class AllInOrFoldOptionCheckedMessage : WindfallOptionCheckedMessage
    {
        public AllInOrFoldOptionCheckedMessage(bool optionChecked) : base(optionChecked) { }
    }
}
