/*
 * Maps prize-pool prizes between the transport record and CashDropPrizePoolPrize, converting the
 * pool as money and the multiplier tables through the shared multiplier converters.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.PrizePool.Transport
{
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

static class CashDropPrizePoolPrizeTransportConverter
{
    public static CashDropPrizePoolPrize Create(this TCashDropPrizePoolPrizes transport, CashDropPrizeType prizeType)
    {
        var prize = new CashDropPrizePoolPrize(prizeType)
        {
            PrizePool = TLConverter.GetMoney(transport.prizePool)
        };
        // A record without multipliers leaves the prize's list empty.
        if (transport.multipliers != null)
        {
            prize.SetMultipliers(
                transport.multipliers.Create());
        }

        return prize;
    }

    public static TCashDropPrizePoolPrizes ConvertToTransport(
        this CashDropPrizePoolPrize prize, TGuid prizeType)
    {
        // The caller supplies the prize type as a TGuid, because the prize itself holds an enum.
        var result = new TCashDropPrizePoolPrizes
        {
            prizeTypes = prizeType,
            multipliers = prize.Multipliers?.CreateTransport(),
            prizePool = TLConverter.PrepareMoney(prize.PrizePool)
        };

        return result;
    }
}
}
