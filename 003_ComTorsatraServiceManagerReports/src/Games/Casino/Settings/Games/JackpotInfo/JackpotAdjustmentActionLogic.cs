/*
 * Adjustment workflow for a single gold jackpot. The base class drives the flow with the server
 * passed in, and this subclass only supplies the view model, built on a
 * GoldJackpotAdjustmentService bound to the selected jackpot and server.
 */
using System.Linq;
 
using static System.Linq.Queryable;
using static System.Linq.Enumerable;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Ajustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Ajustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.GoldJackpot;
 
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    internal class JackpotAdjustmentActionLogic : BaseAdjustmentActionLogic
    {
        /// <summary>
        /// Kept so CreateViewModel can bind the service to this jackpot.
        /// </summary>
        private readonly JackpotReport jackpot;

        public JackpotAdjustmentActionLogic(JackpotReport jackpot, IServer server)
            : base(server)
        {
            this.jackpot = jackpot;
        }

        protected override BaseAdjustmentViewModel CreateViewModel()
        {
            return new GoldJackpotAdjustmentViewModel(new GoldJackpotAdjustmentService(jackpot, server));
        } 
    }
}
