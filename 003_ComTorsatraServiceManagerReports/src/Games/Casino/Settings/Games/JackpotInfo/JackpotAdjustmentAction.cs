/*
 * Report action that opens the jackpot adjustment dialog. It applies only to gold jackpots whose
 * status is Active or ActiveWithPendingSettings, using the cached session constants for the
 * jackpot's server. Execute starts JackpotAdjustmentActionLogic for the selected row.
 */
using System;

using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Ajustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.GoldJackpot;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    internal class JackpotAdjustmentAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Jackpot adjustment";
        }

        protected override string Permission => "Jackpot adjustment";

        protected override bool CheckState(BLBase selectedObject)
        {
            JackpotReport jackpot = (JackpotReport)selectedObject; 

            var Constants = SessionDataCache.Instance[jackpot.Server].Constants;
            if (jackpot.JackpotType != JackpotType.GoldJackpot)
            {
                return false;
            }

            // The selected status is cast to BLBaseGUID so it can be compared with the status
            // constants.
            var statusId = (BLBaseGUID) jackpot.Status.Selected;
            var statusEnums = Constants.JackpotStatus;
            // Any other status returns false, even for a gold jackpot.
            return statusEnums.Active.Equals(statusId) ||
                   statusEnums.ActiveWithPendingSettings.Equals(statusId);
        }

        protected override void Execute(BLBase selectedObject)
        {
            JackpotReport jackpot = (JackpotReport)selectedObject;
            new JackpotAdjustmentActionLogic(jackpot, jackpot.Server).Call(); 
        }  
    }
}
