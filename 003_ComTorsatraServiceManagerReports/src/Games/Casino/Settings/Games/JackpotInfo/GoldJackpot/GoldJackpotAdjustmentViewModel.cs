/*
 * Supplies fixed caption and label texts for the gold jackpot adjustment screen, and passes the
 * given adjustment service straight to the base view model.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Ajustments;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.GoldJackpot
{
    internal class GoldJackpotAdjustmentViewModel : BaseEntityAdjustmentViewModel
    {
        public GoldJackpotAdjustmentViewModel(BaseEntityAdjustmentService adjustmentService) : base(adjustmentService)
        {
        }

        /// <summary>
        /// These texts are constants and do not depend on the service.
        /// </summary>
        public override string Caption => "Golds jackpot adjustment";
        public override string BalanceText => "Current jackpot amount";
        public override string OperationCaption => "Adjust amount for jackpot";
    }
}
