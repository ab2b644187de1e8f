/*
 * Action on a selected restrictions-report row that opens the game restriction editor for that
 * row's player and server. When the user lacks this action's permission on that server, the editor
 * still opens but is read-only.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit
{
    using System;
    using BizLogic;
    using ReportsBase;
    using ReportsBase.Permissions;
    using Users.Common;
    using GameRestrictions;

    internal class EditGameRestrictionsAction : SingleSelectionAction
    {
        protected override string Permission => "Edit player limits (Server Explorer)";

        public override string GetCaption() => "Edit player limits";

        protected override bool CheckState(BLBase selectedObject)
        {
            // The action is available only when UserHelper.IsPlayerEnabled accepts the row's
            // player; the cast expects the selection to be a PlayersRestrictionsReport.
            return UserHelper.IsPlayerEnabled(((PlayersRestrictionsReport)selectedObject).Player);
        }

        protected override void Execute(BLBase selectedObject, IController controller)
        {
            var limitsReport = (PlayersRestrictionsReport)selectedObject;
            var player = limitsReport.Player;
            var server = limitsReport.Server;
            
            var isReadOnly = !PermissionsUtils.Check(GetPermissions(), server);

            new GameRestrictionsActionLogic(player, server, controller.CurrentReportContext, isReadOnly).Call();
        }
        
        protected override void Execute(BLBase selectedObject)
        {
            // Only the overload that receives a controller works, since opening the editor needs
            // the controller's current report context.
            throw new NotSupportedException();
        }
    }
}
