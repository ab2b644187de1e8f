/*
 * Converts tournament jackpots between the domain model and the TJackpot transport types, in both
 * directions. On reading, the settings array is reduced to its single tournament settings entry.
 * Its percentages, pool distribution and per-wallet payout arrays are rebuilt into validated
 * domain objects. On writing, the reverse is done, and some information is dropped along the way:
 * seat upper bounds, payout range upper bounds, and, when payouts do not differ by buy-in, the
 * payouts themselves. Reading then rebuilds or infers the dropped data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;
using static Com.Torsatra.ServiceManager.BizLogic.TLConverterBase;
using static Com.Torsatra.ServiceManager.Reports.Common.TLConverter;
using LogicException = Com.Torsatra.ServiceManager.General.LogicException;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament.Transport;

public static class TournamentJackpotTransportConverter
{
    public static TournamentJackpot CreateTournamentJackpot(this TJackpot transport, IServer server)
    {
        var context = new SessionContext(server);
        BLBaseGUID id = GetBaseGUID(transport.guid);
        GeneralJackpotSettings generalSettings = transport.CreateGeneralSettings();
        
        // Cast throws if any entry is a different settings type, and Single throws unless there is
        // exactly one entry.
        var tournamentSettingsTransport = transport.settings.Cast<TTournamentJackpotSettings>().Single();
        TournamentJackpotSettings tournamentSettings = tournamentSettingsTransport.Create(context);
        
        return new TournamentJackpot(id, generalSettings, tournamentSettings);
    }

    public static TJackpot ConvertToTransport(this TournamentJackpot jackpot, IServer server)
    {
        var context = new SessionContext(server);
        GeneralJackpotSettings generalSettings = jackpot.GeneralSettings;
        BLBaseGUID walletId = generalSettings.WalletId;

        return new TJackpot()
        {
            guid = jackpot.Id.PrepareGuid(),
            name = generalSettings.Name,
            jackpotType = context.Constants.JackpotTypeIds.TournamentJackpot.PrepareGuid(),
            moneyType = walletId.PrepareGuid(),
            currentAmount = generalSettings.CurrentAmountChanged
                ? TLConverter.PrepareMoney(new Money(generalSettings.CurrentAmount, walletId))
                : null,
            initialAmount = TLConverter.PrepareMoney(new Money(generalSettings.InitialAmount, walletId)),
            settings = new TAbstractJackpotSettings[] { jackpot.TournamentSettings.ConvertToTransport() }
        };
    }

    private static TournamentJackpotSettings Create(this TTournamentJackpotSettings transport, SessionContext context)
    {
        decimal chanceToWin = transport.chanceToWinJackpotPercent.GetDecimal();
        PrizePoolDistribution prizePoolDistribution = transport.poolDistribution.Create();
        WalletRangedValues payoutSettings = transport.payoutSettings.Create(context);
        // The transport carries no DifferPayoutsByBuyIn flag, so the flag is inferred: payouts
        // that are not the factory default mean they differ by buy-in.
        return new TournamentJackpotSettings(chanceToWin, prizePoolDistribution, !payoutSettings.IsDefault,
            payoutSettings);
    }

    private static TTournamentJackpotSettings ConvertToTransport(this TournamentJackpotSettings settings)
    {
        return new TTournamentJackpotSettings
        {
            chanceToWinJackpotPercent = ((decimal?)settings.ChanceToWin).PrepareDecimal(),
            payoutSettings = settings.DifferPayoutsByBuyIn
                ? settings.PayoutSettings.Ranges.Select(ConvertToTransport).ToArray()
                : Array.Empty<TTournamentJackpotWalletPayoutSettings>(),
            poolDistribution = settings.PrizePoolDistribution.Ranges.Select(ConvertToTransport).ToArray()
        };
    }

    private static WalletRangedValues Create(this IEnumerable<TTournamentJackpotWalletPayoutSettings> payouts,
        SessionContext context)
    {
        // A missing payout list falls back to the factory default for the session context.
        if (payouts == null)
        {
            return PayoutsByWalletRangesFactory.Create(context);
        }

        return PayoutsByWalletRangesFactory.Create(payouts.Select(Create), context);
    }

    private static RangedValues Create(this TTournamentJackpotWalletPayoutSettings settings)
    {
        // buyInCosts and payPercents are parallel arrays. Index i pairs a buy-in lower bound with
        // its pay percent. For example, costs [0, 10] and percents [5, 8] give the values (0, 5)
        // and (10, 8).
        int count = settings.buyInCosts.Length;
        if (count != settings.payPercents.Length)
        {
            throw new LogicException($"array lengths are different. costs:{count}; payoutPercents:{settings.payPercents.Length}");
        }

        BLBaseGUID walletId = TLConverterBase.GetBaseGUID(settings.wallet);

        var rangedValues = new List<RangedValue>();

        for (int index = 0; index < count; index++)
        {
            decimal buyInFrom = settings.buyInCosts[index].GetDecimal();
            decimal payPercent = settings.payPercents[index].GetDecimal();
            rangedValues.Add(new RangedValue(buyInFrom, payPercent));
        }

        return new RangedValues(walletId, rangedValues);
    }

    private static TTournamentJackpotWalletPayoutSettings ConvertToTransport(RangedValues settings)
    {
        return new TTournamentJackpotWalletPayoutSettings
        {
            wallet = settings.WalletId.PrepareGuid(),
            buyInCosts = settings.Values.Select(payout => ((decimal?)payout.Range.From).PrepareDecimal()).ToArray(),
            payPercents = settings.Values.Select(payout => ((decimal?)payout.Value).PrepareDecimal()).ToArray()
        };
    }

    private static PrizePoolDistribution Create(this IEnumerable<TTournamentJackpotPoolDistribution> distributions)
    {
        // PrizePoolDistribution sorts the entries and derives their upper bounds, because the
        // transport carries only the starting seat count.
        return new PrizePoolDistribution(distributions.Select(Create));
    }

    private static RangedDistribution Create(TTournamentJackpotPoolDistribution transport)
    {
        // A short list is padded with zeros. For example, [75, 25] gives 75, 25 and 0, which is
        // valid for two seats.
        List<decimal> percents = transport.percents.GetDecimalArray();
        decimal first = GetPercentByIndex(percents, 0);
        decimal second = GetPercentByIndex(percents, 1);
        decimal third = GetPercentByIndex(percents, 2);
        return new RangedDistribution(transport.seats, first, second, third);
    }

    private static decimal GetPercentByIndex(IReadOnlyList<decimal> percents, int index)
    {
        // Returns 0 for a missing position. With Count 2, index 2 gives 0 instead of throwing.
        if (percents.Count <= index)
        {
            return 0;
        }

        return percents[index];
    }

    private static TTournamentJackpotPoolDistribution ConvertToTransport(RangedDistribution rangedDistribution)
    {
        return new TTournamentJackpotPoolDistribution
        {
            seats = rangedDistribution.Seats.From,
            percents = new List<decimal>
            {
                rangedDistribution.First,
                rangedDistribution.Second,
                rangedDistribution.Third
            }.PrepareDecimalArray()
        };
    }
}
