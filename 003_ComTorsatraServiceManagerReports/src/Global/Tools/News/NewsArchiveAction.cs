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
            return GetNewsForArchive(selectedObjects).Any();
        }

        protected override void Execute(IList<BLBase> selectedObjects, IServer server)
        {
            var news = GetNewsForArchive(selectedObjects);
            var ids = news.Select(item => (BLBaseGUID)item.Guid).ToList();
            if (MessageHelper.ShowQuestionMessage($"Do you want to archive {ids.Count} selected news?") == DialogResult.Yes)
            {
                Archive(new NewsRepository(news.First().Server), ids);
            }
        }

        /// <summary>
        /// Archives the news; whether the server did it.
        /// </summary>
        internal static async System.Threading.Tasks.Task<bool> Archive(NewsRepository repository, IReadOnlyCollection<BLBaseGUID> ids)
        {
            return (await repository.ArchiveNews(ids)).IsLoaded;
        }

        private static IReadOnlyList<BLNewsListItem> GetNewsForArchive(IList<BLBase> selectedObjects) =>
            selectedObjects.Cast<BLNewsListItem>().Where(news => news.Editable).ToList();
    }
}
