/*
 * Holds the five payout shares of a bad beat jackpot, in percent, as an immutable object that is
 * validated on construction.
 */
using Com.Torsatra.ServiceManager.General;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat
{
    public class PayoutPercents
    {
        /// <summary>
        /// The defaults give the minimum 0.01 to each of the first three shares and nothing to the
        /// last two, a total of 0.03.
        /// </summary>
        public PayoutPercents()
            : this(0.01m, 0.01m, 0.01m, 0.00m, 0.00m)
        {
        }

        public PayoutPercents(decimal badBeatHand, decimal winnerHand, decimal restPlayers, decimal otherPlayers, decimal houseRevenue)
        {
            // The three hand shares must lie in 0.01 to 100, while the other-players and house
            // shares may be zero. A value outside its range throws ArgumentOutOfRangeException
            // before the total is checked.
            if (badBeatHand < 0.01m || badBeatHand > 100)
                throw new ArgumentOutOfRangeException(nameof(badBeatHand), "Value must be between 0.01 and 100");
            if (winnerHand < 0.01m || winnerHand > 100)
                throw new ArgumentOutOfRangeException(nameof(winnerHand), "Value must be between 0.01 and 100");
            if (restPlayers < 0.01m || restPlayers > 100)
                throw new ArgumentOutOfRangeException(nameof(restPlayers), "Value must be between 0.01 and 100");
            if (otherPlayers < 0 || otherPlayers > 100)
                throw new ArgumentOutOfRangeException(nameof(otherPlayers), "Value must be between 0 and 100");
            if (houseRevenue < 0 || houseRevenue > 100)
                throw new ArgumentOutOfRangeException(nameof(houseRevenue), "Value must be between 0 and 100");
            // The total may reach exactly 100: 50, 30, 20, 0, 0 passes, but adding 0.01 to any
            // share gives 100.01 and throws LogicException.
            if (badBeatHand + winnerHand + restPlayers + otherPlayers + houseRevenue > 100)
                throw new LogicException("sum of percents must be less than or equal to 100");

            BadBeatHand = badBeatHand;
            WinnerHand = winnerHand;
            RestPlayers = restPlayers;
            OtherPlayers = otherPlayers;
            HouseRevenue = houseRevenue;
        }

        public decimal BadBeatHand { get; }

        public decimal WinnerHand { get; }

        public decimal RestPlayers { get; }

        public decimal OtherPlayers { get; }

        public decimal HouseRevenue { get; }
    }
}
