/*
 * Saves an adjustment to a gold jackpot's amount. The constructor hands the jackpot's guid, name,
 * face and current amount to the base adjustment service. GetSaveTask packs the amount and comment
 * with entityId into BLGoldJackpotAdjustmentArgs and sends them through a JackpotRepository.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Ajustments;
using System.Threading.Tasks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.GoldJackpot
{
    internal class GoldJackpotAdjustmentService : BaseEntityAdjustmentService
    {
        private readonly JackpotRepository jackpotRepository;

        public GoldJackpotAdjustmentService(JackpotReport jackpot, IServer server) : base(
            jackpot.Guid, jackpot.Name, jackpot.Face, jackpot.CurrentAmount, server)
        {
            // Built on the same server given to the base, so the save goes to that server.
            jackpotRepository = new JackpotRepository(server);
            currencyMask = Base.LocalValidityMasks.Currency;
        }

        /// <summary>
        /// Returns the repository task without awaiting it, so the caller handles completion and
        /// any failure.
        /// </summary>
        protected override Task<AsyncCallEventArgs> GetSaveTask(Money amount, string comment)
        {
            var adjustmentArgs = new BLGoldJackpotAdjustmentArgs(entityId, amount, comment);
            return jackpotRepository.SetGoldJackpotAdjustment(adjustmentArgs);
        }
    }
}
