/*
 * Carries out navigation requests for one controller by handing them to its current node, the
 * action manager and its links manager. CallDefaultAction is the entry point for activating
 * objects. It ignores empty lists and lists containing a deleted object. It runs the current
 * node's default action when that action is enabled and permitted, and otherwise opens cards if
 * the report context allows it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;
using PermissionsUtils = Com.Torsatra.ServiceManager.ReportsBase.Permissions.PermissionsUtils;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    public class NavigationService : INavigationService
    {
        private readonly IController controller;

        public NavigationService(IController controller)
        {
            this.controller = controller;
        }

        public bool IsRootObject(ILinkValue value)
        {
           return controller.IsRootObject(value);
        }

        public void CallDefaultAction(IReadOnlyList<BLBase> objects)
        {
            if (objects.Count == 0)
            {
                return;
            }

            if (ActionBase.IsDeletedInList(objects))
            {
                return;
            }

            // The current node must be a BLReportNode. SpecialAction instances skip the permission
            // check. The action gets arguments built from the controller, not the objects passed
            // in.
            IAction action = ((BLReportNode)controller.CurrentNode).DefaultAction;
            ActionArgs args = new ActionArgs(controller, false);
            if (action != null && action.CheckActionState(args) == ActionState.Normal &&
                (action is SpecialAction || PermissionsUtils.Check(action.GetPermissions(), controller.CurrentServer)))
            {
                action.Call(args);
            }
            else if (controller.CurrentReportContext.IsOpenCardAllowed)
            {
                OpenObjects(objects);
            }
        }

        public void OpenObjects(IReadOnlyList<BLBase> objects)
        {
            // Cards are opened through OpenObjectAction with the same non-tree arguments.
            OpenObjectAction.Execute(objects, new ActionArgs(controller, false));
        }

        public void OpenExplorer(IReadOnlyList<BLBase> objects, PropertyDescriptor pdc)
        {
            ActionManager.Instance.OpenExplorerAction.Open(objects, pdc, controller);
        }

        public void OpenLink(IReadOnlyList<BLBase> objects, string linkKey)
        {
            controller.LinksManager.Goto(objects, linkKey);
        }
    }
}
