/*
 * Carries the rebuy-levels state. The parameterless form marks rebuys as off, while the other form
 * marks them on and carries whether levels apply and how many.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Rebuys
{
    internal class RebuyLevelsCheckedMessage : RebuysCheckedMessage
    {
        public RebuyLevelsCheckedMessage(bool levelsChecked, int rebuyLevels) : base(true)
        {
            LevelsChecked = levelsChecked;
            RebuyLevels = rebuyLevels;
        }

        public RebuyLevelsCheckedMessage() : base(false)
        {
        }

        public bool LevelsChecked { get; }

        public int RebuyLevels { get; }
    }
}
