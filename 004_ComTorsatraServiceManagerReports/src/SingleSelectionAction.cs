using System.Collections.Generic;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// Action on one selected object. It is enabled only when exactly one object that is not
    /// deleted is selected.
    /// </summary>
    public abstract class SingleSelectionAction : ActionBase
    {
        public override ActionState CheckActionState(ActionArgs args)
        {
            ActionState state = base.CheckActionState(args);
            if (state != ActionState.Normal)
            {
                return state;
            }

            IReadOnlyList<BLBase> selectedObjects = GetSelectedObjects(args);
            if (selectedObjects.Count != 1 || IsDeletedInList(selectedObjects))
            {
                return ActionState.Disabled;
            }

            return CheckActionState(selectedObjects[0]);
        }

        protected virtual ActionState CheckActionState(BLBase selectedObject)
        {
            return CheckState(selectedObject) ? ActionState.Normal : ActionState.Disabled;
        }

        /// <summary>
        /// Override if necessary.
        /// </summary>
        protected virtual bool CheckState(BLBase selectedObject)
        {
            return true;
        }

        protected override void Execute(ActionArgs args)
        {
            Execute(GetSelectedObjects(args)[0], args.Controller);
        }

        /// <summary>
        /// For actions that need the explorer, e.g. its report context; by default the object alone.
        /// </summary>
        protected virtual void Execute(BLBase selectedObject, IController controller)
        {
            Execute(selectedObject);
        }

        protected abstract void Execute(BLBase selectedObject);

        /// <summary>
        /// From the tree the selection is the explorer's root object, which must be a BLBase.
        /// </summary>
        private static IReadOnlyList<BLBase> GetSelectedObjects(ActionArgs args)
        {
            if (!args.CallFromTree)
            {
                return args.Controller.SelectedObjects;
            }

            object root = args.Controller.GetRootObject();
            if (root is BLBase blbase)
            {
                return new[] { blbase };
            }

            throw new TorsatraException($"SingleSelectionAction unsupported type {root?.GetType()}");
        }
    }
}
