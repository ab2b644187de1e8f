/*
 * Toolbar action that opens the news editor with a copy of the selected news item. It is enabled
 * only when the connected admin has at least one of the sites listed on that item.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    internal class CloneNewsAction : SingleSelectionAction
    {
        public override string GetCaption() => "Clone news";
        protected override string Permission => "Clone news";

        /// <summary>
        /// Enabled only if the server's admin holds any of the sites (faces) recorded on the
        /// selected item; the selection is taken to be a news row.
        /// </summary>
        protected override bool CheckState(BLBase selectedObject)
        {
            var baseObject = selectedObject as BLNewsListItem;
            var admin = ((ServerConnect)selectedObject.Server).Admin;
            return admin.HasAnyFace(baseObject.FacesString.Faces);
        }

        protected override void Execute(BLBase selectedObject)
        {
            var news = selectedObject as BLNewsListItem;
            // The editor window opens first, and then the copy of the item with this id is loaded
            // into it.
            new NewsActionLogic(news.Server).Clone(news.Guid);
        }
    }
}
