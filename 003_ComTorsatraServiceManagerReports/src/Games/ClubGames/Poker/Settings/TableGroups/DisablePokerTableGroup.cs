/*
 * Disables the selected ordinary poker table groups by running the shared enable/disable logic
 * with enable and boost both false.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    internal class DisablePokerTableGroup : BaseEnableDisablePokerAction
    {
        public DisablePokerTableGroup()
            : base(false, false)
        {
        }

        public override string GetCaption()
        {
            return "Disable table";
        }

        protected override string Permission 
        {
            get { return "Disable poker table group"; }
        }
    }
}
