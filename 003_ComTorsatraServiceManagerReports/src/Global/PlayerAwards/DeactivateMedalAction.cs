/*
 * Deactivate variant of ActivateDeactivateMedalAction. It passes false to the base and supplies
 * its caption under the shared permission.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards
{
    class DeactivateMedalAction : ActivateDeactivateMedalAction
    {
        public DeactivateMedalAction() : base(false) { }

        public override string GetCaption()
        {
            return "Deactivate medal";
        }
        protected override string Permission => "Activate/deactivate medal";
    }
}
