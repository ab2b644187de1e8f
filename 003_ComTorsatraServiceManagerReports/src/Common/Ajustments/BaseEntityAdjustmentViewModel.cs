using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.CommManagers;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Ajustments
{
    /// <summary>
    /// The adjustment screen of one object, whose name, site and amount its service gives.
    /// </summary>
    internal abstract class BaseEntityAdjustmentViewModel : BaseAdjustmentViewModel
    {
        private readonly BaseEntityAdjustmentService adjustmentService;

        protected BaseEntityAdjustmentViewModel(BaseEntityAdjustmentService adjustmentService)
        {
            this.adjustmentService = adjustmentService;
        }

        /// <summary>
        /// The object's name, with its site when it has one.
        /// </summary>
        public override string Target => string.IsNullOrEmpty(adjustmentService.Face)
            ? adjustmentService.Name
            : adjustmentService.Name + " (" + adjustmentService.Face + ")";

        public override string Balance => adjustmentService.FormattedCurrentAmount;

        protected override Task<AsyncCallEventArgs> SaveAdjustment(decimal amount, string comment)
        {
            return adjustmentService.Save(amount, comment);
        }
    }
}
