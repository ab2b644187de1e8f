using System.Collections.Generic;

using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// Opens the selected objects as cards; every administrator may.
    /// </summary>
    public class OpenObjectAction : SpecialAction
    {
        /// <summary>
        /// The manager that opens the cards; the registrators may put the reports' own in its place.
        /// </summary>
        public static BaseOpenObjectManager ObjectManager { get; set; } = DefaultOpenObjectManager.Instance;

        public override string GetCaption()
        {
            return "Open";
        }

        protected override void Execute(ActionArgs args)
        {
            Execute(args.Controller.SelectedObjects, args);
        }

        public static void Execute(IReadOnlyList<BLBase> objects, ActionArgs args)
        {
            foreach (BLBase obj in objects)
            {
                ObjectManager.OpenObject(obj);
            }
        }
    }
}
