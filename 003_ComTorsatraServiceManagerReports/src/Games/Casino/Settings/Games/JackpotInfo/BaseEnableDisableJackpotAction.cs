/*
 * Shared visibility and execution rules for the enable and disable jackpot actions. The flag given
 * by the subclass picks which permission is checked and which status makes the action usable.
 * CheckActionState runs its checks in a fixed order: base state, then jackpot type, then
 * permission, then current status, and the first check that decides returns. Execute hands the
 * selected jackpot and the flag to JackpotStatusActionLogic.
 */
using System; 
 
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;

using ActionState = Com.Torsatra.ServiceManager.ReportsBase.ActionState;
  
      
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    internal abstract class BaseEnableDisableJackpotAction : ReportsBase.SingleSelectionAction
    {
        /// <summary>
        /// True for the enable action, false for the disable action.
        /// </summary>
        private readonly bool enabled;
        
        protected BaseEnableDisableJackpotAction(bool enabled)
        {
            this.enabled = enabled;
        }  
        
        protected override ActionState CheckActionState(BLBase selectedObject)
        {
            // Any state other than Enabled from the base is returned before the selection is cast
            // to JackpotReport.
            ReportsBase.ActionState result = base.CheckActionState(selectedObject);
            if (result != ReportsBase.ActionState.Enabled)
            {
                return result;
            }

            JackpotReport jackpot = (JackpotReport) selectedObject;
            JackpotType jackpotType = jackpot.JackpotType;
            var server = jackpot.Server;
            var ctx = new SessionContext(server);

            // Windfall, casino and bounty jackpots hide these actions entirely; contest jackpots
            // show them disabled.
            if (jackpotType == JackpotType.WindfallJackpot ||
                jackpotType == JackpotType.CasinoJackpot || 
                jackpotType == JackpotType.BountyJackpot )
            {
                return ReportsBase.ActionState.Hidden;
            }

            if (jackpotType == JackpotType.ContestJackpot)
            {
                return ReportsBase.ActionState.Disabled;
            }

            // Only the permission matching this action is tested, so a user who may only disable
            // still sees the disable action.
            if (enabled && ! ReportsBase.Permissions.PermissionsUtils.Check("Enable jackpot", server) ||
                ! enabled &&  !ReportsBase.Permissions.PermissionsUtils.Check("Disable jackpot", server))
            {
                return ReportsBase.ActionState.Hidden;
            }

            // Example: an active jackpot makes the enable action Disabled and the disable action
            // Enabled; any other status gives the reverse.
            bool isStatusActive = ctx.Constants.JackpotStatus.Active.Equals(jackpot.Status.Selected);
            if (enabled && !isStatusActive || !enabled && isStatusActive)
            {
                return ReportsBase.ActionState.Enabled;
            }
            return ReportsBase.ActionState.Disabled;
        } 
        
        protected override void Execute(BLBase selectedObject)
        {
            new JackpotStatusActionLogic((JackpotReport)selectedObject, this.enabled).Call();
        }
    }
}
