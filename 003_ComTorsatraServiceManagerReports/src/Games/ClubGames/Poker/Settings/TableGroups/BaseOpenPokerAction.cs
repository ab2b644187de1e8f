/*
 * Shared logic for opening a poker table setting from a selected boost pool row or table group
 * history row. The constructor takes the view and edit permission names. Execute reads the server,
 * the active flag and the settings id according to the row's type. Call then opens the setting for
 * editing, opens it for viewing, or falls back to generic object opening.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.TablesHistory;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    internal abstract class BaseOpenPokerAction : SingleSelectionAction
    {
        private readonly string viewPermission;
        private readonly string editPermission;

        protected BaseOpenPokerAction(string viewPermission, string editPermission)
        {
            this.viewPermission = viewPermission;
            this.editPermission = editPermission;
        }

        public override PermissionsInfo GetPermissions()
        {
            return new PermissionsInfo(viewPermission, editPermission);
        }

        protected override bool CheckState(BLBase selectedObject)
        {
            // Any object other than a history report passes, while history rows of private tables
            // are rejected.
            return !(selectedObject is PokerTableGroupHistoryReport report) || !report.PrivateTable;
        }

        protected override void Execute(BLBase selectedObject)
        {
            switch (selectedObject)
            {
                case PokerBoostPoolsReport setting:
                    Call(setting.Server, setting.Active, setting.Guid, selectedObject);
                    break;
                case PokerTableGroupHistoryReport history:
                    Call(history.Server, history.IsTableSettingActive, history.SettingsId, selectedObject);
                    break;
                default:
                    // Any other selected type throws TorsatraException.
                    throw new TorsatraException("Unsupported type: " + selectedObject.GetType());
            }
        }

        private void Call(IServer server, bool isActive, BLBaseGUID id, BLBase selectedObject)
        {
            // An active setting is never opened for editing; with edit permission on an active
            // setting, the view permission is checked next.
            if (PermissionsUtils.Check(editPermission, server) && !isActive)
            {
                new PokerTableGroupActionLogic(server).Edit(id);
            }
            else if (PermissionsUtils.Check(viewPermission, server))
            {
                new PokerTableGroupActionLogic(server).View(id);
            }
            else
            {
                // Without either permission, the selected row itself is handed to
                // OpenObjectManager.
                OpenObjectManager.Instance.OpenObject(selectedObject, true);
            }
        }
    }
}
