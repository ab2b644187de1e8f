/*
 * Maps a server TJackpot to a BLContestJackpot and back. The transport's money type GUID becomes
 * the wallet id of both the jackpot and its current amount. On the way out, the jackpot type id
 * comes from the session context's constants.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common.Transport
{
    /// <summary>
    /// Converts a contest (v2) jackpot from and to the server's TJackpot.
    /// </summary>
    public static class ContestJackpotTransportConverter
    {
        public static BLContestJackpot CreateContestJackpot(TJackpot transport, IServer server)
        {
            var walletId = transport.moneyType.GetBaseGUID();
            // Single throws unless the settings hold exactly one TContestJackpotSettings; entries
            // of other settings types are ignored.
            var settings = new BLContestJackpotSettings(transport.settings.OfType<TContestJackpotSettings>().Single(), server);
            return new BLContestJackpot(transport.guid.GetBaseGUID(), transport.name, walletId, settings)
            {
                CurrentAmount = new Money(TLConverter.GetDecimal(transport.currentAmount), walletId)
            };
        }

        /// <summary>
        /// Only the current amount can be changed; the contest's settings are sent as they are.
        /// </summary>
        public static TJackpot ConvertToTransport(BLContestJackpot jackpot, IServer server)
        {
            // The context supplies the ContestJackpotV2 type id, so the server reads this
            // transport as a contest v2 jackpot.
            var context = new SessionContext(server);
            return new TJackpot
            {
                guid = jackpot.Id.PrepareGuid(),
                name = jackpot.Name,
                jackpotType = context.Constants.JackpotTypeIds.ContestJackpotV2.PrepareGuid(),
                moneyType = jackpot.MoneyType.PrepareGuid(),
                currentAmount = TLConverter.PrepareMoney(jackpot.CurrentAmount),
                settings = new[] { jackpot.Settings.CreateTransport() }
            };
        }
    }
}
