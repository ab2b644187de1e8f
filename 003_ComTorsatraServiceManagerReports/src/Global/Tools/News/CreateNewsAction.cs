/*
 * Server-tree action that opens an empty news editor for the chosen server, guarded by the "Add
 * news record" permission.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    internal class CreateNewsAction : ServerTreeAction
    {
        public override string GetCaption() => "Add news record";

        protected override string Permission => "Add news record";

        protected override void Execute(IServer server)
        {
            new NewsActionLogic(server).Create();
        }
    }
}
