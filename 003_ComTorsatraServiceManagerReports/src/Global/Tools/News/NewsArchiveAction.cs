/*
 * Archive action for the news report. The report's state check and the grid-level execute both
 * filter to editable items. The server-tree overload forwards to the controller overload with no
 * controller, so that path never reloads a report.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.ReportsBase;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    /// <summary>
    /// Archives the selected news after the user confirms; items that are not editable are left
    /// out, and the report is reloaded once the server has them.
    /// </summary>
    internal class NewsArchiveAction : MultiSelectionReportAction
    {
        public override string GetCaption() => "Archive news";

        protected override string Permission => "Edit news";

        protected override bool CheckState(IList<BLBase> selectedObjects)
        {
            // The action is disabled when no selected row is editable.
            return GetNewsForArchive(selectedObjects).Any();
        }

        protected override void Execute(IList<BLBase> selectedObjects, IServer server)
        {
            // The list is copied to match the read-only overload. The null controller means the
            // conditional reload below is skipped.
            Execute((IReadOnlyList<BLBase>)selectedObjects.ToList(), null);
        }

        protected override async void Execute(IReadOnlyList<BLBase> selectedObjects, IController controller)
        {
            // The caller is expected to have passed CheckState, so at least one editable item
            // exists for First() below.
            var news = GetNewsForArchive(selectedObjects.ToList());
            var ids = news.Select(item => (BLBaseGUID)item.Guid).ToList();
            // The confirmation count covers only editable items, so selecting 5 rows of which 2
            // are read-only asks about 3. The server call runs only after Yes because of the
            // short-circuit, and the reload happens only if the call reports IsLoaded.
            if (MessageHelper.ShowQuestionMessage($"Do you want to archive {ids.Count} selected news?") == DialogResult.Yes
                && (await new NewsRepository(news.First().Server).ArchiveNews(ids)).IsLoaded)
            {
                controller?.CurrentReportContext?.ReloadReport();
            }
        }

        private static IReadOnlyList<BLNewsListItem> GetNewsForArchive(IList<BLBase> selectedObjects) =>
            selectedObjects.Cast<BLNewsListItem>().Where(news => news.Editable).ToList();
    }
}
