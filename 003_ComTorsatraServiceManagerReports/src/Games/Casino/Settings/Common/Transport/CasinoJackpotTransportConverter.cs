using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common.Transport
{
    /// <summary>
    /// Converts a casino (slot) jackpot from and to the server's TJackpot.
    /// </summary>
    public static class CasinoJackpotTransportConverter
    {
        public static BLJackpotSettings CreateCasinoJackpot(TJackpot transport, IServer server)
        {
            var walletId = transport.moneyType.GetBaseGUID();
            var settings = new CasinoJackpotSettings(transport.settings.OfType<TCasinoJackpotSettings>().Single(), server);
            var jackpot = new BLJackpotSettings(transport.guid.GetBaseGUID(), walletId, settings)
            {
                Name = transport.name,
                CurrentAmount = new Money(TLConverter.GetDecimal(transport.currentAmount), walletId),
                InitialAmount = new Money(TLConverter.GetDecimal(transport.initialAmount), walletId)
            };
            jackpot.JackpotPercent = jackpot.Percent;
            // Reading the values counts as no edit.
            jackpot.ResetChanged();
            return jackpot;
        }

        /// <summary>
        /// The current amount is sent only when it was changed, so the server's own growth is
        /// kept otherwise.
        /// </summary>
        public static TJackpot ConvertToTransport(BLJackpotSettings jackpot, IServer server)
        {
            var context = new SessionContext(server);
            return new TJackpot
            {
                guid = jackpot.Id.PrepareGuid(),
                name = jackpot.Name,
                jackpotType = context.Constants.JackpotTypeIds.CasinoJackpot.PrepareGuid(),
                moneyType = jackpot.WalletId.PrepareGuid(),
                initialAmount = TLConverter.PrepareMoney(jackpot.InitialAmount),
                currentAmount = jackpot.CurrentAmountChanged ? TLConverter.PrepareMoney(jackpot.CurrentAmount) : null,
                settings = new[] { jackpot.Settings.CreateTransport() }
            };
        }
    }
}
