/*
 * Enable variant of the jackpot status action. It passes true to the base, so it is enabled only
 * when the jackpot is not active. Its permission key "Enable jackpot" is the same text
 * CheckActionState checks.
 */
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Base;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    internal class EnableJackpotAction : BaseEnableDisableJackpotAction
    {
        public EnableJackpotAction()
            : base(true) { }  
        
        public override string GetCaption()
        {
            return "Enable jackpot";
        } 
                
        public override PermissionsInfo GetPermissions()
        {
            return new PermissionsInfo("Enable jackpot");
        } 

    }
}
