/*
 * Tournament-specific jackpot settings: the chance to win, how the prize pool is split by seat
 * count, and optional payouts by buy-in per wallet.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;

public class TournamentJackpotSettings
{
    public TournamentJackpotSettings(SessionContext context)
    {
        // Defaults give 2 seats a 75/25 split and 3 or more seats a 75/15/10 split.
        // PrizePoolDistribution stretches the 3-seat entry up to 9 seats.
        ChanceToWin = 0.001M;
        var distributions = new List<RangedDistribution>()
        {
            new RangedDistribution(2, 75, 25, 0),
            new RangedDistribution(3, 75, 15, 10),
        };
        PrizePoolDistribution = new PrizePoolDistribution(distributions);
        // With this false, ConvertToTransport sends an empty payout list even though
        // PayoutSettings is filled from the factory.
        DifferPayoutsByBuyIn = false;
        PayoutSettings = PayoutsByWalletRangesFactory.Create(context);
    }

    public TournamentJackpotSettings(decimal chanceToWin, PrizePoolDistribution distribution,
        bool differPayoutsByBuyIn, WalletRangedValues payoutSettings)
    {
        // The allowed range is greater than 0 and at most 100, so 0.001 passes while 0 and 100.5
        // throw.
        if (chanceToWin <= 0 || chanceToWin > 100)
        {
            throw new ArgumentOutOfRangeException(nameof(chanceToWin),
                "Value must be positive and less than or equal to 100");
        }

        ChanceToWin = chanceToWin;
        PrizePoolDistribution = distribution ?? throw new ArgumentNullException(nameof(distribution));
        DifferPayoutsByBuyIn = differPayoutsByBuyIn;
        PayoutSettings = payoutSettings ?? throw new ArgumentNullException(nameof(payoutSettings));
    }

    public decimal ChanceToWin { get; }
    public PrizePoolDistribution PrizePoolDistribution { get; }

    public bool DifferPayoutsByBuyIn { get; }

    public WalletRangedValues PayoutSettings { get; }
}
