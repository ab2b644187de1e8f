/*
 * Extension methods that map cash drop V2 contest settings between transport objects and business
 * objects, in both directions. Scalar fields are copied one to one, and money values go through
 * GetMoneyNullable or PrepareMoney. Prize settings are sent to the converter for each prize kind
 * according to the object's runtime type. The prize type enum is mapped through a
 * CashDropPrizeTypeEnumConverter built from the server's prize type id table. Any prize class not
 * listed in a switch raises ArgumentOutOfRangeException.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Bonus;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Bonus.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Jackpot;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Jackpot.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.PrizePool;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.PrizePool.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;
using CashDropPrizeTypeEnumConverter = Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.CashDropPrizeTypeEnumConverter;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Transport
{
    internal static class CashDropV2ParametersTransportConverter
    {
        /// <summary>
        /// The server is needed only to find that server's constants in the session cache when
        /// decoding prize settings.
        /// </summary>
        public static CashDropV2ContestSettingParameters Create(this TCashDropV2Parameters transport, IServer server)
        {
            return new CashDropV2ContestSettingParameters
            {
                GeneratedRake = transport.generatedRake.GetMoneyNullable(),
                PrizeDropsNumber = transport.prizeDropsNumber,
                PrizeSettings = Create(transport.prizeSettings, server),
                RakedHands = transport.rakedHands,
                CloseAfterLastDrop = transport.closeAfterLastDrop,
            };
        }

        private static CashDropPrize Create(TAbstractCashDropPrizes transport, IServer server)
        {
            var converter = new CashDropPrizeTypeEnumConverter(SessionDataCache.Instance[server].Constants.CashDropPrizeTypeIds);
            // The decoded type is computed for every input, but only the jackpot and prize-pool
            // branches use it; the bonus branches receive the server instead.
            var prizeTypes = converter.CreateEnum(transport.prizeTypes.GetBaseGUID());

            // The first case whose type matches the runtime object is used.
            switch (transport)
            {
                case TCashDropBonusesPrizes tCashDropBonusesPrizes:
                    return tCashDropBonusesPrizes.Create(server);
                case TCashDropBonusesDifferByStakesPrizes tCashDropBonusesDifferByStakesPrizes:
                    return tCashDropBonusesDifferByStakesPrizes.Create(server);
                case TCashDropJackpotPrizes tCashDropJackpotPrizes:
                    return tCashDropJackpotPrizes.Create(prizeTypes);
                case TCashDropPrizePoolPrizes tCashDropPrizePoolPrizes:
                    return tCashDropPrizePoolPrizes.Create(prizeTypes);
                default:
                    throw new ArgumentOutOfRangeException($"Unknown transport cash drop prize type: {transport.GetType()}");
            }
        }

        /// <summary>
        /// Unlike the inbound direction, this takes the constants directly instead of looking them
        /// up through a server.
        /// </summary>
        public static TCashDropV2Parameters ConvertToTransport(this CashDropV2ContestSettingParameters parameters, BLConstants constants)
        {
            return new TCashDropV2Parameters
            {
                generatedRake = parameters.GeneratedRake.PrepareMoney(),
                prizeDropsNumber = parameters.PrizeDropsNumber,
                prizeSettings = ConvertToTransport(parameters.PrizeSettings, constants),
                rakedHands = parameters.RakedHands,
                closeAfterLastDrop = parameters.CloseAfterLastDrop,
            };
        }

        private static TAbstractCashDropPrizes ConvertToTransport(CashDropPrize prize, BLConstants constants)
        {
            var converter = new CashDropPrizeTypeEnumConverter(constants.CashDropPrizeTypeIds);
            // The prize's enum value is turned back into its id and prepared as a transport guid
            // before dispatching, so every branch receives the same value.
            var prizeTypes = converter.CreateId(prize.PrizeType).PrepareGuid();

            // The first case whose type matches the runtime prize is used; the four prize classes
            // mirror the four transport classes handled above.
            switch (prize)
            {
                case CashDropBonusPrize cashDropBonusPrize:
                    return cashDropBonusPrize.ConvertToTransport(prizeTypes);
                case CashDropBonusByStakesPrize byStakesPrize:
                    return byStakesPrize.ConvertToTransport(prizeTypes);
                case CashDropJackpotPrize cashDropJackpotPrize:
                    return cashDropJackpotPrize.ConvertToTransport(prizeTypes);
                case CashDropPrizePoolPrize cashDropPrizePoolPrize:
                    return cashDropPrizePoolPrize.ConvertToTransport(prizeTypes);
                default:
                    throw new ArgumentOutOfRangeException($"Unknown transport cash drop prize type: {prize.GetType()}");
            }
        }
    }
}
