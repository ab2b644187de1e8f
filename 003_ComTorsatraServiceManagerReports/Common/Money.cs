using System;
using System.Globalization;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// An amount of money in a wallet (currency). Amounts add up only within one wallet; the
    /// wallet is shown after the amount unless the money is made without it.
    /// </summary>
    [Serializable]
    public struct Money : IMoney, ISummableValue
    {
        public static readonly Money ZERO = new Money(0m);

        private readonly PocketType? pocket;

        public Money(decimal value)
            : this(value, null, false)
        {
        }

        public Money(decimal value, BLBaseGUID walletId)
            : this(value, walletId, true)
        {
        }

        public Money(decimal value, BLBaseGUID walletId, bool showWallet)
        {
            Value = value;
            WalletId = walletId;
            ShowWallet = showWallet;
        }

        /// <summary>
        /// An amount in a pocket of a wallet; the text of a tournament money pocket names it ("USD TM").
        /// </summary>
        public Money(decimal value, BLBaseGUID walletId, PocketType? pocket)
            : this(value, walletId, true)
        {
            this.pocket = pocket;
        }

        /// <summary>
        /// Another amount in the wallet and pocket of the money, shown as it is.
        /// </summary>
        private Money(decimal value, Money money)
            : this(value, money.WalletId, money.ShowWallet)
        {
            pocket = money.pocket;
        }

        /// <summary>
        /// No amount, only the pocket of a wallet: its "c" text is the wallet's name alone.
        /// </summary>
        public Money(BLBaseGUID walletId, PocketType? pocket)
            : this(0m, walletId, pocket)
        {
        }

        public decimal Value { get; }

        /// <summary>
        /// The wallet the amount is in; null for an amount without one.
        /// </summary>
        public BLBaseGUID WalletId { get; }

        /// <summary>
        /// Whether the text of the money names its wallet.
        /// </summary>
        public bool ShowWallet { get; }

        /// <summary>
        /// The wallet the amount is in, as the game settings name it.
        /// </summary>
        public BLBaseGUID Wallet => WalletId;

        /// <summary>
        /// The pocket of the wallet the amount is in. Money sent as TMoney names no pocket, so it is cash.
        /// </summary>
        public PocketType Pocket => pocket ?? PocketType.Cash;

        public IComparable MoneyType => WalletId?.Value;

        public bool IsZero => Value == 0m;

        public IMoney Add(IMoney money)
        {
            if (!Equals(money.MoneyType, MoneyType))
            {
                throw new InvalidOperationException("Money of different wallets can't be added.");
            }

            return new Money(Value + money.Value, this);
        }

        /// <summary>
        /// Sums add up the money of one pocket of a wallet.
        /// </summary>
        public ISummableValueKey Key => new WalletKey(WalletId, Pocket);

        ISummableValue ISummableValue.Add(ISummableValue value)
        {
            return (Money)Add((IMoney)value);
        }

        public ISummableValue Divide(int count)
        {
            return new Money(Value / count, this);
        }

        public IMoney Clone(decimal value)
        {
            return new Money(value, this);
        }

        public object Clone()
        {
            return this;
        }

        public int CompareTo(object obj)
        {
            return obj is IMoney money ? Value.CompareTo(money.Value) : 1;
        }

        public string ToString(IFormatProvider provider)
        {
            return ToString(null, provider);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            var amount = Value.ToString("N2", formatProvider ?? CultureInfo.CurrentCulture);
            // A server's format provider names the wallet by its currency code.
            var wallet = formatProvider?.GetFormat(typeof(ServerFormatProvider)) is ServerFormatProvider serverFormat
                ? serverFormat.GetWalletCurrencyCode(WalletId)
                : WalletId?.Value;
            if (wallet != null && pocket == PocketType.Tm)
            {
                wallet += " TM";
            }

            if (format == "c")
            {
                return wallet ?? string.Empty;
            }

            return ShowWallet && wallet != null ? amount + " " + wallet : amount;
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        public static Money operator +(Money left, Money right)
        {
            return (Money)left.Add((IMoney)right);
        }

        public static bool operator <(Money left, Money right)
        {
            return left.Value < right.Value;
        }

        public static bool operator >(Money left, Money right)
        {
            return left.Value > right.Value;
        }

        private sealed class WalletKey : ISummableValueKey
        {
            private readonly BLBaseGUID walletId;

            private readonly PocketType pocket;

            public WalletKey(BLBaseGUID walletId, PocketType pocket)
            {
                this.walletId = walletId;
                this.pocket = pocket;
            }

            public override bool Equals(object obj)
            {
                return obj is WalletKey other && Equals(other.walletId, walletId) && other.pocket == pocket;
            }

            public override int GetHashCode()
            {
                return walletId?.GetHashCode() ?? 0;
            }

            public override string ToString()
            {
                return walletId?.Value;
            }
        }
    }
}
