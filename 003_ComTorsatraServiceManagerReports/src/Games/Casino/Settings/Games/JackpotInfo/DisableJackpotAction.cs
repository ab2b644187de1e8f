  
/*
 * Disable variant of the jackpot status action. It passes false to the base, so it is enabled only
 * for active jackpots, and its permission text matches the one CheckActionState tests.
 */
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    internal class DisableJackpotAction : BaseEnableDisableJackpotAction
    {
        public DisableJackpotAction()
            : base(false) { }


        public override string GetCaption()
        {
            return "Disable jackpot";
        }

        public override PermissionsInfo GetPermissions()
        {
            return new PermissionsInfo("Disable jackpot");
        }
    }
}
