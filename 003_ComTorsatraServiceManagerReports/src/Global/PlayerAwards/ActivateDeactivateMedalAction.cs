using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards
{
    /// <summary>
    /// Activates (activate true) or deactivates the selected medal; enabled only for a medal that
    /// is not in that state yet. The report is reloaded once the server has it.
    /// </summary>
    abstract class ActivateDeactivateMedalAction : SingleSelectionAction
    {
        private readonly bool activate;

        protected ActivateDeactivateMedalAction(bool activate)
        {
            this.activate = activate;
        }

        protected override bool CheckState(BLBase selectedObject)
        {
            return selectedObject is BLMedalListItem medal && medal.Active != activate;
        }

        protected override void Execute(BLBase selectedObject, IController controller)
        {
            var medal = (BLMedalListItem)selectedObject;
            SimplifiedServiceCall.AsyncCall(MethodIdCM.ACTIVATE_DEACTIVATE_MEDAL, medal.Server,
                                            new object[] { TLConverter.PrepareGuid(medal.Guid), activate },
                                            (sender, eventArgs) =>
                                            {
                                                if (eventArgs.IsLoaded)
                                                {
                                                    controller?.CurrentReportContext?.ReloadReport();
                                                }
                                            });
        }

        protected override void Execute(BLBase selectedObject)
        {
            Execute(selectedObject, null);
        }
    }

    /// <summary>
    /// Shared logic with the flag true, which means activate.
    /// </summary>
    class ActivateMedalAction : ActivateDeactivateMedalAction
    {
        public ActivateMedalAction() : base(true) { }

        public override string GetCaption()
        {
            return "Activate medal";
        }
        protected override string Permission => "Activate/deactivate medal";
    }
}
