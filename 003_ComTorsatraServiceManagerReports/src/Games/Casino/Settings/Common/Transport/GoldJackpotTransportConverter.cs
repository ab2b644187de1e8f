using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common.Transport
{
    /// <summary>
    /// Converts a gold jackpot from and to the server's TJackpot. Its first settings are those in
    /// force; a second one holds the pending settings.
    /// </summary>
    public static class GoldJackpotTransportConverter
    {
        public static BLGoldJackpot CreateGoldJackpot(TJackpot transport, IServer server)
        {
            var walletId = transport.moneyType.GetBaseGUID();
            var settings = transport.settings.OfType<TGoldJackpotSettings>()
                .Select(item => new BLGoldJackpotSettings(item, server))
                .ToList();
            return new BLGoldJackpot(transport.guid.GetBaseGUID(), transport.name,
                new Money(TLConverter.GetDecimal(transport.currentAmount), walletId),
                settings.First(), settings.Skip(1).FirstOrDefault());
        }

        /// <summary>
        /// The edited settings are sent; the current amount stays the server's.
        /// </summary>
        public static TJackpot ConvertToTransport(BLGoldJackpot jackpot, IServer server)
        {
            var context = new SessionContext(server);
            var settings = jackpot.PendingSettings ?? jackpot.JackpotSettings;
            return new TJackpot
            {
                guid = jackpot.Id.PrepareGuid(),
                name = jackpot.Name,
                jackpotType = context.Constants.JackpotTypeIds.GoldJackpot.PrepareGuid(),
                moneyType = jackpot.CurrentJackpotAmount.WalletId.PrepareGuid(),
                initialAmount = TLConverter.PrepareMoney(settings.InitialAmount),
                settings = new[] { settings.CreateTransport() }
            };
        }
    }
}
