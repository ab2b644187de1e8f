using System;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common
{
    /// <summary>
    /// What a player won of the bounty jackpot in a tournament: the amount and the number of wins.
    /// It sorts by the amount.
    /// </summary>
    [Serializable]
    public class BountyJackpotWin : IComparable
    {
        public BountyJackpotWin(Money amount, int count)
        {
            Amount = amount;
            Count = count;
        }

        public Money Amount { get; }

        public int Count { get; }

        public int CompareTo(object obj)
        {
            return obj is BountyJackpotWin other ? Amount.Value.CompareTo(other.Amount.Value) : 1;
        }

        /// <summary>
        /// Empty for no win, else the amount with the number of wins, such as "25.00 (2)".
        /// </summary>
        public override string ToString()
        {
            return Count == 0 ? string.Empty : $"{Amount} ({Count})";
        }
    }
}
