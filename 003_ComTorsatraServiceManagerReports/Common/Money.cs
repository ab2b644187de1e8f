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
    public struct Money : IMoney
    {
        public static readonly Money ZERO = new Money(0m);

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
        public PocketType Pocket => PocketType.Cash;

        public IComparable MoneyType => WalletId?.Value;

        public bool IsZero => Value == 0m;

        public IMoney Add(IMoney money)
        {
            if (!Equals(money.MoneyType, MoneyType))
            {
                throw new InvalidOperationException("Money of different wallets can't be added.");
            }

            return new Money(Value + money.Value, WalletId, ShowWallet);
        }

        public IMoney Clone(decimal value)
        {
            return new Money(value, WalletId, ShowWallet);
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
            return ShowWallet && wallet != null ? amount + " " + wallet : amount;
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        public static bool operator <(Money left, Money right)
        {
            return left.Value < right.Value;
        }

        public static bool operator >(Money left, Money right)
        {
            return left.Value > right.Value;
        }
    }
}
