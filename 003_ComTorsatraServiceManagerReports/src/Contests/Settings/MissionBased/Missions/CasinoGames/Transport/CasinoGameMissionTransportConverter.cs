/*
 * Shared reading and writing for casino game mission transport converters. Subclasses bound to
 * concrete TCasinoGameMission and CasinoGameMission types inherit the mapping of the games filter
 * GUID and the per-currency least bet a round, and the base MissionTransportConverter calls
 * ReadMission and WriteMission.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.CasinoGames.Transport
{
    /// <summary>
    /// Converts what the casino game missions share: the games filter and the least bet a round
    /// per currency.
    /// </summary>
    internal abstract class CasinoGameMissionTransportConverter<TTransport, TMissionModel> : MissionTransportConverter<TTransport, TMissionModel>
        where TTransport : TCasinoGameMission
        where TMissionModel : CasinoGameMission
    {
        protected override void ReadMission(TTransport transport, TMissionModel mission)
        {
            mission.GamesFilterId = TLConverterBase.GetBaseGUID(transport.gamesFilter);
            // A null list from the server reads as an empty list, so ReadMission never leaves null
            // in the model.
            mission.MinBetPerRound = (transport.minBetPerRound ?? new TCurrencyMoney[0])
                .Select(bet => new CurrencyMoney(bet.currency, bet.amount.GetDecimal()))
                .ToList();
        }

        protected override void WriteMission(TMissionModel mission, TTransport transport)
        {
            transport.gamesFilter = TLConverter.PrepareGuid(mission.GamesFilterId);
            // With the null-conditional, a null model list is sent as null rather than as an empty
            // array. Each amount passes through PrepareDecimal.
            transport.minBetPerRound = mission.MinBetPerRound?
                .Select(bet => new TCurrencyMoney { currency = bet.Currency, amount = bet.Amount.PrepareDecimal() })
                .ToArray();
        }
    }
}
