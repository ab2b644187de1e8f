/*
 * Enables the selected ordinary poker table groups by running the shared enable/disable logic with
 * enable true and boost false.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    internal class EnablePokerTableGroup : BaseEnableDisablePokerAction
    {
        public EnablePokerTableGroup()
            : base(true, false)
        {
        }

        public override string GetCaption()
        {
            return "Enable table";
        }

        protected override string Permission
        {
            get { return "Enable poker table group"; }
        }
    }
}
