/*
 * Forwards the open request to the OpenPokerTableGroupAction registered in ActionManager. The
 * target runs only when its own state check, for the same arguments, returns Enabled. The
 * single-object Execute does nothing, because the overload taking arguments does all the work.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    /// <summary>
    /// Opens <see cref="PokerBoostPoolsReport"/>.
    /// </summary>
    internal class OpenPokerAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Open poker table group";
        }

        public override PermissionsInfo GetPermissions()
        {
            return new PermissionsInfo
            (
                "View poker table group",
                "Edit poker table group"
            );
        }

        protected override void  Execute(ActionArgs args)
        {
            var actionType = typeof(OpenPokerTableGroupAction);
            IAction action = ActionManager.Instance.GetAction(actionType);

            // For example, a history row of a private table fails the target's check, so nothing
            // opens.
            if (action.CheckActionState(args) == ActionState.Enabled)
            {
                action.Call(args);
            }
        }

        protected override void Execute(BLBase selectedObject)
        {
        }
    }
}
