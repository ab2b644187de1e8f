using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.NewsMessages;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    /// <summary>
    /// Publishes the selected news, optionally with an archive date, in the publish dialog; items
    /// that are not editable are left out, and the report is reloaded after a publish.
    /// </summary>
    internal class PublishNewsAction : MultiSelectionReportAction
    {
        public override string GetCaption() => "Publish news";

        protected override string Permission => "Edit news";

        protected override bool CheckState(IList<BLBase> selectedObjects)
        {
            return GetNewsForPublish(selectedObjects).Any();
        }

        protected override void Execute(IList<BLBase> selectedObjects, IServer server)
        {
            Execute((IReadOnlyList<BLBase>)selectedObjects.ToList(), null);
        }

        protected override void Execute(IReadOnlyList<BLBase> selectedObjects, IController controller)
        {
            var viewModel = CreateViewModel(selectedObjects.ToList());
            viewModel.Saved += saved =>
            {
                if (saved)
                {
                    controller?.CurrentReportContext?.ReloadReport();
                }
            };
            new NewsQuestionWindow(viewModel).ShowDialog();
        }

        /// <summary>
        /// The dialog's view model for the editable items among the selected.
        /// </summary>
        internal static PublishNewsQuestionViewModel CreateViewModel(IList<BLBase> selectedObjects)
        {
            var news = GetNewsForPublish(selectedObjects);
            return new PublishNewsQuestionViewModel(news, new NewsRepository(news.First().Server));
        }

        private static IReadOnlyList<BLNewsListItem> GetNewsForPublish(IList<BLBase> selectedObjects) =>
            selectedObjects.Cast<BLNewsListItem>().Where(news => news.Editable).ToList();
    }
}
