/*
 * Maps a server TJackpot to a BLWindfallJackpot and back. Unlike the contest converter, the
 * business object holds its current amount as a plain decimal with a separate wallet id. That
 * amount is wrapped in Money only when it is sent.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Windfall;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common.Transport
{
    /// <summary>
    /// Converts a windfall jackpot from and to the server's TJackpot.
    /// </summary>
    public static class WindfallJackpotTransportConverter
    {
        public static BLWindfallJackpot CreateWindfallJackpot(TJackpot transport, IServer server)
        {
            // Single throws unless exactly one TWindfallJackpotSettings is among the settings.
            var settings = new BLWindfallJackpotSettings(transport.settings.OfType<TWindfallJackpotSettings>().Single());
            return new BLWindfallJackpot(transport.guid.GetBaseGUID(), transport.name, transport.moneyType.GetBaseGUID(), settings)
            {
                CurrentAmount = TLConverter.GetDecimal(transport.currentAmount)
            };
        }

        public static TJackpot ConvertToTransport(BLWindfallJackpot jackpot, IServer server)
        {
            var context = new SessionContext(server);
            return new TJackpot
            {
                guid = jackpot.Id.PrepareGuid(),
                name = jackpot.Name,
                jackpotType = context.Constants.JackpotTypeIds.WindfallJackpot.PrepareGuid(),
                moneyType = jackpot.WalletId.PrepareGuid(),
                currentAmount = TLConverter.PrepareMoney(new Money(jackpot.CurrentAmount, jackpot.WalletId)),
                settings = new[] { jackpot.WindfallJackpotSettings.CreateTransport() }
            };
        }
    }
}
