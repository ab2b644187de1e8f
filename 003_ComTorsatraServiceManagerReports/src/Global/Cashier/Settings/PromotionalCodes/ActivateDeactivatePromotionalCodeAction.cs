/*
 * Two menu actions share one base and differ only by the flag they pass to it. The flag decides
 * when the action is enabled and is sent to the server as the new state. Either way the change is
 * made by a single asynchronous server call.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes
{
    /// <summary>
    /// Activates (activate true) or deactivates the selected promotional code; enabled only for a
    /// code that is not in that state yet. The report is reloaded once the server has it.
    /// </summary>
    abstract class ActivateDeactivatePromotionalCodeAction : SingleSelectionAction
    {
        private readonly bool activate;

        protected ActivateDeactivatePromotionalCodeAction(bool activate)
        {
            this.activate = activate;
        }

        /// <summary>
        /// Any other type of selection disables the action. Example: an active code (Active true)
        /// gives false for activate (true != true fails) and true for deactivate (true != false).
        /// </summary>
        protected override bool CheckState(BLBase selectedObject)
        {
            return selectedObject is BLPromoCodeListItem promoCode && promoCode.Active != activate;
        }

        protected override void Execute(BLBase selectedObject, IController controller)
        {
            var promoCode = (BLPromoCodeListItem)selectedObject;
            // The code's guid and the flag are the call's two arguments; Execute returns before
            // the server answers.
            SimplifiedServiceCall.AsyncCall(MethodIdCM.ACTIVATE_DEACTIVATE_PROMO_CODE, promoCode.Server,
                                            new object[] { TLConverter.PrepareGuid(promoCode.Guid), activate },
                                            (sender, eventArgs) =>
                                            {
                                                // On a failed call nothing is reloaded and no error
                                                // is raised here.
                                                if (eventArgs.IsLoaded)
                                                {
                                                    // With no controller, as on the one-argument path,
                                                    // the server still gets the change but no report
                                                    // reloads.
                                                    controller?.CurrentReportContext?.ReloadReport();
                                                }
                                            });
        }

        protected override void Execute(BLBase selectedObject)
        {
            // Passes no controller, so this path never reloads the report.
            Execute(selectedObject, null);
        }
    }

    /// <summary>
    /// Shared logic with the flag true, which means activate.
    /// </summary>
    class ActivatePromotionalCodeAction : ActivateDeactivatePromotionalCodeAction
    {
        public ActivatePromotionalCodeAction() : base(true) { }

        public override string GetCaption()
        {
            return "Activate promotional code";
        }

        protected override string Permission => "Activate promotional code";
    }

    /// <summary>
    /// The flag false makes this action enabled only on an active code.
    /// </summary>
    class DeactivatePromotionalCodeAction : ActivateDeactivatePromotionalCodeAction
    {
        public DeactivatePromotionalCodeAction() : base(false) { }

        public override string GetCaption()
        {
            return "Deactivate promotional code";
        }

        protected override string Permission => "Deactivate promotional code";
    }
}
