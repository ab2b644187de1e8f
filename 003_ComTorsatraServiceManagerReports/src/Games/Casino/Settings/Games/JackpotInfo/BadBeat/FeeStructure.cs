/*
 * Holds the three fee values of a bad beat jackpot as an immutable object whose constructor
 * rejects any value below its published minimum.
 */
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat
{
    public class FeeStructure
    {
        public static decimal ForEveryPotMinValue => 0.02m;
        public static decimal PaidJackpotFeeMinValue => 0.01m;
        public static decimal MaxFeeMinValue => 0.01m;

        /// <summary>
        /// The defaults equal the minimums, 0.02, 0.01 and 0.01, so a new default structure passes
        /// its own checks.
        /// </summary>
        public FeeStructure()
            : this(0.02m, 0.01m, 0.01m)
        {
        }

        public FeeStructure(decimal forEveryPot, decimal paidJackpotFee, decimal maxFee)
        {
            // Each check is only a lower bound with no upper limit; for example 0.019 for
            // forEveryPot throws, while 0.02 or 500 is accepted.
            if (forEveryPot < ForEveryPotMinValue)
                throw new ArgumentOutOfRangeException(nameof(forEveryPot), "For every pot value must be greater than or equal to 0.02");
            if (paidJackpotFee < PaidJackpotFeeMinValue)
                throw new ArgumentOutOfRangeException(nameof(paidJackpotFee), "Paid jackpot fee must be positive");
            if (maxFee < MaxFeeMinValue)
                throw new ArgumentOutOfRangeException(nameof(maxFee), "Max fee must be positive");

            ForEveryPot = forEveryPot;
            PaidJackpotFee = paidJackpotFee;
            MaxFee = maxFee;
        }

        public decimal ForEveryPot { get; }
        public decimal PaidJackpotFee { get; }
        public decimal MaxFee { get; }
    }
}
