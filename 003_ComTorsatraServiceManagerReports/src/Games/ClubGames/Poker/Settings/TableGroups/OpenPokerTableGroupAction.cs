/*
 * Open action for ordinary poker table groups. It gives the base class the "View poker table
 * group" and "Edit poker table group" permissions, which BaseOpenPokerAction uses to choose
 * between editing and viewing.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.TablesHistory;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    /// <summary>
    /// Opens <see cref="PokerBoostPoolsReport"/>.
    /// </summary>
    internal class OpenPokerTableGroupAction : BaseOpenPokerAction
    {
        public OpenPokerTableGroupAction()
            : base("View poker table group", "Edit poker table group")
        {
        }

        public override string GetCaption()
        {
            return "Open table settings";
        }
    }
}
