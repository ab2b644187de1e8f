/*
 * Base for report actions that work on the current selection, or on the tree's root object when
 * invoked from the tree. CheckActionState adds its own checks on top of the base state. The action
 * is disabled for an empty selection, for a selection containing a deleted object, or for objects
 * from more than one server, and subclasses can add checks through CheckState. Execute is sealed,
 * so every run uses the same selection lookup and ends in the abstract Execute with the
 * controller's current server.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;

namespace Com.Torsatra.ServiceManager.ReportsBase 
{
    public abstract class MultiSelectionReportAction : ActionBase
    {
        public override ActionState CheckActionState(ActionArgs args)
        {
            ActionState state = base.CheckActionState(args);
            if (state != ActionState.Normal)
            {
                return state;
            }

            IReadOnlyList<BLBase> selectedObjects = GetSelectedObjects(args);
            if (selectedObjects.Count == 0)
            {
                return ActionState.Disabled;
            }

            if (IsDeletedInSelection(selectedObjects))
            {
                return ActionState.Disabled;
            }

            // Collects the distinct servers of the selection; more than one means a mixed
            // selection, which this action refuses.
            ICollection<IServer> nodes = new List<IServer>();

            foreach (BLBase node in selectedObjects)
            {
                if (!nodes.Contains(node.Server))
                {
                    nodes.Add(node.Server);
                }
            }

            if (nodes.Count > 1)
            {
                return ActionState.Disabled;
            }

            return CheckActionState(selectedObjects);
        }

        protected virtual ActionState CheckActionState(IReadOnlyList<BLBase> selectedObjects)
        {
            // The cast requires the list to also implement IList<BLBase>, as arrays and List<T>
            // do; any other read-only list type throws InvalidCastException.
            if (!CheckState((IList<BLBase>)selectedObjects))
            {
                return ActionState.Disabled;
            }

            return ActionState.Normal;
        }

        protected sealed override void Execute(ActionArgs args)
        {
            Execute(GetSelectedObjects(args), args.Controller);
        }

        protected abstract void Execute(IList<BLBase> selectedObjects, IServer server);

        protected virtual void Execute(IReadOnlyList<BLBase> selectedObjects, IController controller)
        {
            Execute((IList<BLBase>)selectedObjects, controller.CurrentServer);
        }

        private static bool IsDeletedInSelection(IReadOnlyList<BLBase> selectedObjects)
        {
            return IsDeletedInList(new List<BLBase>(selectedObjects));
        }

        /// <summary>
        /// Override if necessary.
        /// </summary>
        protected virtual bool CheckState(IList<BLBase> selectedObjects)
        {
            return true;
        }

        private IReadOnlyList<BLBase> GetSelectedObjects(ActionArgs args)
        {
            // Outside the tree, the controller's selection is used as it is. From the tree, only
            // the root object is acted on, wrapped in a one-element array.
            if (!args.CallFromTree)
            {
                return args.Controller.SelectedObjects;
            }

            object newRoot = args.Controller.GetRootObject();
            BLBase blbase = newRoot as BLBase;
            if (blbase != null)
            {
                return new[] { blbase };
            }

            // A root that is not a BLBase is rejected with an exception naming its type.
            throw new TorsatraException($"MultiSelectionReportAction unsupported type {newRoot.GetType()}");
        }
    }
}
