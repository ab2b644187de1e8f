/*
 * Deletes the selected news rows after a yes/no confirmation. Rows that are not editable are
 * dropped from the selection both when the action's state is checked and when it runs, so the
 * action stays disabled when none of the selected rows is editable.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    internal class DeleteNewsAction : MultiSelectionReportAction
    {
        public override string GetCaption() => "Delete news";
        protected override string Permission => "Delete news";

        /// <summary>
        /// Non-editable rows do not count, so a selection made only of read-only news disables the
        /// action.
        /// </summary>
        protected override bool CheckState(IList<BLBase> selectedObjects)
        {
            var news = GetNewsForDelete(selectedObjects);
            return news.Any();
        }

        protected override void Execute(IList<BLBase> selectedObjects, IServer server)
        {
            var news = GetNewsForDelete(selectedObjects);
            // The repository is bound to the server of the first editable item; CheckState has
            // already ensured there is at least one.
            var newsRepository = new NewsRepository(news.First().Server);
            var ids = news.Select(item => item.Guid.GetBase()).ToList();
            // Nothing is sent to the server unless the user answers Yes.
            if (ConfirmationDialog(ids.Count))
            {
                newsRepository.DeleteNews(ids);
            }
        }

        private static IReadOnlyList<BLNewsListItem> GetNewsForDelete(IList<BLBase> selectedObjects) =>
            selectedObjects.Cast<BLNewsListItem>().Where(news => news.Editable).ToList();

        private bool ConfirmationDialog(int ids)
        {
            // For one item the count is left out; for 3 items the text reads "Do you want to
            // delete 3 selected news?".
            string confirmationMessage = ids == 1
                ? "Do you want to delete selected news?"
                : $"Do you want to delete {ids} selected news?";
            return MessageHelper.ShowQuestionMessage(confirmationMessage) == DialogResult.Yes;
        }
    }
}
