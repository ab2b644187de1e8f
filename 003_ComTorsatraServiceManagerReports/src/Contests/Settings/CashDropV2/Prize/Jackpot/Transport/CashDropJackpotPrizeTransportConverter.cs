/*
 * Maps jackpot prizes between the transport record and CashDropJackpotPrize in both directions,
 * passing each decimal and wallet field through the transport-layer converters. The prize type
 * comes in as an enum and goes out as a TGuid, so the caller supplies it in each direction.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Jackpot.Transport
{
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

static class CashDropJackpotPrizeTransportConverter
{
    public static CashDropJackpotPrize Create(this TCashDropJackpotPrizes transport, CashDropPrizeType prizeType)
    {
        var prize = new CashDropJackpotPrize(prizeType)
        {
            Amount = transport.jackpotAmount.GetDecimal(),
            Fee = transport.jackpotFee.GetDecimal(),
            MaxFee = transport.jackpotMaxFee.GetDecimal(),
            PartOfPot = transport.jackpotPartOfPot.GetDecimal(),
            WalletId = transport.jackpotWalletType.GetBaseGUID()
        };
        // With no multipliers on the record, the prize keeps its empty list; any tables that are
        // received still go through the positive-value filter in SetMultipliers.
        if (transport.multipliers != null)
        {
            prize.SetMultipliers(
                transport.multipliers.Create());
        }

        return prize;
    }

    public static TCashDropJackpotPrizes ConvertToTransport(
        this CashDropJackpotPrize prize, TGuid prizeType)
    {
        // Multipliers are written from the filtered list, so a table of only zeros that was read
        // in earlier is not sent back.
        var result = new TCashDropJackpotPrizes
        {
            prizeTypes = prizeType,
            jackpotAmount = TLConverter.PrepareDecimal(prize.Amount),
            jackpotFee = TLConverter.PrepareDecimal(prize.Fee),
            jackpotMaxFee = TLConverter.PrepareDecimal(prize.MaxFee),
            jackpotPartOfPot = TLConverter.PrepareDecimal(prize.PartOfPot),
            jackpotWalletType = prize.WalletId.PrepareGuid(),
            multipliers = prize.Multipliers?.CreateTransport()
        }; 

        return result;
    }
}
}
