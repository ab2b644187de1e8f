/*
 * Holds a bonus kind with its Money amount as an ISummableValue. Key groups rewards by bonus type
 * and wallet. Add and Divide each return a new BLBonusReward that keeps BonusType and leaves this
 * instance untouched. CompareTo and ToString read only the stored values.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.BonusReward
{
    /// <summary>
    /// A bonus given to a player: its kind and amount. Bonuses of one kind and wallet add up.
    /// </summary>
    [Serializable]
    public class BLBonusReward : ISummableValue
    {
        public BLBonusReward(string bonusType, Money amount)
        {
            BonusType = bonusType;
            Amount = amount;
        }

        public string BonusType { get; }

        public Money Amount { get; }

        /// <summary>
        /// A new key is built on each read. Rewards of the same type in different wallets get
        /// unequal keys.
        /// </summary>
        public ISummableValueKey Key => new BonusRewardKey(BonusType, Amount.WalletId);

        /// <summary>
        /// Keeps this BonusType and adds the argument's Amount through Money.Add. The argument must
        /// be a BLBonusReward or the cast throws InvalidCastException, and its BonusType is not
        /// compared here.
        /// </summary>
        public ISummableValue Add(ISummableValue value)
        {
            return new BLBonusReward(BonusType, (Money)Amount.Add(((BLBonusReward)value).Amount));
        }

        /// <summary>
        /// Divides Amount.Value by count and clones Amount with the quotient, so the wallet carries
        /// over.
        /// </summary>
        public ISummableValue Divide(int count)
        {
            return new BLBonusReward(BonusType, (Money)Amount.Clone(Amount.Value / count));
        }

        /// <summary>
        /// Compares amounts only, ignoring the bonus type. A non-BLBonusReward argument reaches
        /// Money.CompareTo as null.
        /// </summary>
        public int CompareTo(object obj)
        {
            return Amount.CompareTo((obj as BLBonusReward)?.Amount);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            // A null or empty type shows only the amount. BonusType "Deposit" gives "Deposit: "
            // followed by the formatted amount.
            return string.IsNullOrEmpty(BonusType) ? Amount.ToString(format, formatProvider) : $"{BonusType}: {Amount.ToString(format, formatProvider)}";
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        private sealed class BonusRewardKey : ISummableValueKey
        {
            private readonly string bonusType;

            private readonly BLBaseGUID walletId;

            public BonusRewardKey(string bonusType, BLBaseGUID walletId)
            {
                this.bonusType = bonusType;
                this.walletId = walletId;
            }

            public override bool Equals(object obj)
            {
                return obj is BonusRewardKey other && other.bonusType == bonusType && Equals(other.walletId, walletId);
            }

            public override int GetHashCode()
            {
                // XORs the two parts' hashes, with a null part counting as 0, so keys that are
                // equal under Equals hash the same.
                return (bonusType?.GetHashCode() ?? 0) ^ (walletId?.GetHashCode() ?? 0);
            }
        }
    }
}
