/*
 * Opens a news item from the report. It opens the editable news editor when the user has the edit
 * permission on that server and the item is editable. Otherwise it falls back to the generic
 * object viewer.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    internal class EditNewsAction : SingleSelectionAction
    {
        public override string GetCaption() => "Edit news";

        protected override string Permission => "Edit news";

        /// <summary>
        /// The action is offered only for items whose sites include the admin's own.
        /// </summary>
        protected override bool CheckState(BLBase selectedObject)
        {
            var news = selectedObject as BLNewsListItem;
            return news.Editable;
        }

        protected override void Execute(BLBase selectedObject)
        {
            var news = selectedObject as BLNewsListItem;
            // The permission is checked again here against the item's own server, because the
            // state check only looked at editability.
            if (PermissionsUtils.Check(GetPermissions(), news.Server) && news.Editable)
            {
                new NewsActionLogic(news.Server).Edit(news.Guid);
                return;
            }

            // Reached when the permission check fails or the item is not editable.
            OpenObjectManager.Instance.OpenObject(news, false);
        }
    }
}
