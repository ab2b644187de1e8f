using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;
using Color = System.Windows.Media.Color;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// Conversions of money amounts, numbers, colours, times and lists of business objects.
    /// </summary>
    public static partial class TLConverter
    {
        /// <summary>
        /// The amount of the money; 0 for none.
        /// </summary>
        public static decimal GetDecimal(this TMoney money)
        {
            return money?.value == null ? 0m : GetDecimal(money.value);
        }

        /// <summary>
        /// The money of the transport; null for none.
        /// </summary>
        public static Money? GetMoneyNullable(this TMoney money)
        {
            return money == null ? (Money?)null : GetMoney(money);
        }

        public static TMoney PrepareMoney(this decimal amount)
        {
            return new TMoney { value = PrepareDecimal(amount) };
        }

        /// <summary>
        /// The amount as money without a wallet; null for none.
        /// </summary>
        public static TMoney PrepareMoney(this decimal? amount)
        {
            return amount == null ? null : PrepareMoney(amount.Value);
        }

        /// <summary>
        /// The money; null for none.
        /// </summary>
        public static TMoney PrepareMoney(this Money? money)
        {
            return money == null ? null : PrepareMoney(money.Value);
        }

        /// <summary>
        /// The id as an array of one; null for none.
        /// </summary>
        public static TGuid[] PrepareGUIDArray(this BizLogic.BLBaseGUID guid)
        {
            return guid == null ? null : new[] { PrepareGuid(guid) };
        }

        /// <summary>
        /// The chosen amounts as money without a wallet; null for none chosen.
        /// </summary>
        public static TMoney[] PrepareMoneyArray(CollectionMultiSelector selector)
        {
            var amounts = selector?.SelectedItems.Select(Convert.ToDecimal).ToList();
            return amounts == null || amounts.Count == 0 ? null : amounts.Select(amount => PrepareMoney(amount)).ToArray();
        }

        /// <summary>
        /// The numbers of the transport; an empty list for none.
        /// </summary>
        public static List<decimal> GetDecimalArray(this TDecimal[] values)
        {
            return values == null ? new List<decimal>() : values.Select(GetDecimal).ToList();
        }

        public static TDecimal[] PrepareDecimalArray(this IEnumerable<decimal> values)
        {
            return values.Select(value => PrepareDecimal(value)).ToArray();
        }

        /// <summary>
        /// A colour sent as its "#AARRGGBB" text; transparent black for none.
        /// </summary>
        public static Color GetColor(string color)
        {
            if (string.IsNullOrEmpty(color))
            {
                return default;
            }

            var argb = uint.Parse(color.TrimStart('#'), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (color.TrimStart('#').Length <= 6)
            {
                argb |= 0xFF000000;
            }

            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }

        public static string PrepareColor(Color color)
        {
            return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// The transports of the objects; null for none.
        /// </summary>
        public static T[] PrepareBizObjectListToTransportArray<T, TBiz>(IEnumerable<TBiz> objects)
            where T : TBaseTransportObject
            where TBiz : ITransportable<T>
        {
            return objects?.Select(item => item.CreateTransport()).ToArray();
        }
    }
}
