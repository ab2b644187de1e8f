/*
 * Two tree actions that open the promotional code editor through PromotionalCodeActionLogic. The
 * open action needs a selected list row; it opens the code for Edit when the user holds the edit
 * permission and for View otherwise. The create action needs only a server, and passes a null id
 * so the logic creates a code. Neither action passes a referrer.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes
{
    /// <summary>
    /// Opens the selected promotional code for edit with the edit permission, otherwise for view.
    /// </summary>
    class OpenPromotionalCodeAction : SingleSelectionAction
    {
        private readonly string viewPermission;

        private readonly string editPermission;

        /// <summary>
        /// The default permission names; the protected constructor lets a subclass supply others.
        /// </summary>
        public OpenPromotionalCodeAction() : this("View promotional code", "Edit promotional code")
        {
        }

        protected OpenPromotionalCodeAction(string viewPermission, string editPermission)
        {
            this.viewPermission = viewPermission;
            this.editPermission = editPermission;
        }

        public override string GetCaption()
        {
            return "Open promotional code";
        }

        public override PermissionsInfo GetPermissions()
        {
            // Both permissions go into the action's PermissionsInfo; Execute checks the edit one
            // again to choose the mode.
            return new PermissionsInfo(viewPermission, editPermission);
        }

        protected override async void Execute(BLBase selectedObject)
        {
            // The cast requires the selection to be a BLPromoCodeListItem or a subclass of it.
            var promoCode = (BLPromoCodeListItem)selectedObject;
            // Checked against the row's own server, so the mode follows the user's rights there.
            var operation = PermissionsUtils.Check(editPermission, promoCode.Server) ? OperationType.Edit : OperationType.View;
            // The row's runtime type is passed along, so the saved code's list row comes back as
            // that same type; errors are handled inside Call.
            await new PromotionalCodeActionLogic(null, promoCode.Server, promoCode.GetType()).Call(promoCode.Guid, operation);
        }
    }

    /// <summary>
    /// Creates a promotional code from the promotional code list's folder.
    /// </summary>
    class CreatePromotionalCodeAction : ServerTreeAction
    {
        public override string GetCaption()
        {
            return "Add promotional code";
        }

        /// <summary>
        /// The permission the base class checks before this action can run.
        /// </summary>
        protected override string Permission => "Add promotional code";

        protected override async void Execute(IServer server)
        {
            // A null id means create, so the operation argument is ignored; new rows come back as
            // BLPromoCodeListItem.
            await new PromotionalCodeActionLogic(null, server, typeof(BLPromoCodeListItem)).Call(null, null);
        }
    }
}
