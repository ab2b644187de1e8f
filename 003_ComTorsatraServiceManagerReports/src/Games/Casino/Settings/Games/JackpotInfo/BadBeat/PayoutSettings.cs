/*
 * Bundles the payout percents, the flag that lets payouts differ by table stake, and the payout
 * ranges for each wallet of a bad beat jackpot.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Common;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat
{
    public class PayoutSettings
    {
        /// <summary>
        /// Builds the starting settings: default percents, no differences by stake, and payout
        /// ranges that the factory produces from the session context.
        /// </summary>
        public PayoutSettings(SessionContext context)
        {
            Percents = new PayoutPercents();
            DifferPayoutsByTableStake = false;
            Payouts = PayoutsByWalletRangesFactory.Create(context);
        }

        /// <summary>
        /// Rejects null percents or payouts, so after construction both properties are never null.
        /// </summary>
        public PayoutSettings(PayoutPercents percents, bool differPayoutsByTableStake, WalletRangedValues payouts)
        {
            Percents = percents ?? throw new ArgumentNullException(nameof(percents));
            DifferPayoutsByTableStake = differPayoutsByTableStake;
            Payouts = payouts ?? throw new ArgumentNullException(nameof(payouts));
        }

        public PayoutPercents Percents { get; }
        public bool DifferPayoutsByTableStake { get; }
        public WalletRangedValues Payouts { get;}
    }
}
