using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// Turns the reports' business values into their transport form and back. An unset value
    /// (null, a blank text, an empty choice) goes as null, so the server leaves that field out.
    /// </summary>
    public static partial class TLConverter
    {
        public static TGuid PrepareGuid(this BLBaseGUID guid)
        {
            return BLHelper.PrepareGuid(guid);
        }

        public static TGuid GetGuid(this BLBaseGUID guid)
        {
            return PrepareGuid(guid);
        }

        public static BLBaseGUID GetBaseGUID(TGuid guid)
        {
            return guid.GetBaseGUID();
        }

        /// <summary>
        /// The ids as an array; null for none or no ids.
        /// </summary>
        public static TGuid[] PrepareGUIDArray(this IEnumerable<BLBaseGUID> guids)
        {
            var array = guids?.Where(guid => guid != null).Select(PrepareGuid).ToArray();
            return array == null || array.Length == 0 ? null : array;
        }

        /// <summary>
        /// The ids as an array; null for none or no ids.
        /// </summary>
        public static TGuid[] PrepareGuidArray(IEnumerable<BLBaseGUID> guids)
        {
            return PrepareGUIDArray(guids);
        }

        /// <summary>
        /// The ids chosen in the selector; null for none.
        /// </summary>
        public static TGuid[] PrepareGUIDArray(this ListSelector selector)
        {
            return PrepareGUIDArray(selector?.SelectedItems.Cast<BLBaseGUID>());
        }

        /// <summary>
        /// The text without surrounding blanks; null for a blank text.
        /// </summary>
        public static string PrepareString(this string value)
        {
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }

        public static decimal GetDecimal(this TDecimal value)
        {
            return decimal.Parse(value.value, NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The number of the transport; null for none.
        /// </summary>
        public static decimal? GetDecimalNullable(this TDecimal value)
        {
            return value == null ? (decimal?)null : GetDecimal(value);
        }

        public static TDecimal PrepareDecimal(this decimal value)
        {
            return PrepareDecimal((decimal?)value);
        }

        public static TDecimal PrepareDecimal(this decimal? value)
        {
            return value.HasValue ? new TDecimal { value = value.Value.ToString(CultureInfo.InvariantCulture) } : null;
        }

        /// <summary>
        /// The range with its set ends; null for no range or one with neither end set.
        /// </summary>
        public static TDecimalRange PrepareDecimalRange(this BLDecimalRange range)
        {
            return range == null || range.IsEmpty ? null : new TDecimalRange { from = PrepareDecimal(range.From), to = PrepareDecimal(range.To) };
        }

        /// <summary>
        /// The range with its set ends; null for no range or one with neither end set. With
        /// dateOnly the range covers whole days: from the start of its first to the end of its last.
        /// </summary>
        public static TDateTimeRange PrepareDateRange(BLDateTimeRange range, bool dateOnly)
        {
            if (range == null || range.IsEmpty)
            {
                return null;
            }

            if (!dateOnly)
            {
                return new TDateTimeRange { from = range.From, to = range.To };
            }

            return new TDateTimeRange { from = range.From?.Date, to = range.To?.Date.AddDays(1).AddTicks(-1) };
        }

        /// <summary>
        /// The range with its set ends; null for no range or one with neither end set.
        /// </summary>
        public static TIntRange PrepareInRangeFilter(BLIntRangeFilter range)
        {
            return range == null || range.IsEmpty ? null : new TIntRange { from = range.From, to = range.To };
        }

        /// <summary>
        /// The object id of the transport on the server; null for none.
        /// </summary>
        public static BLGUID GetGUID(IServer server, TGuid guid)
        {
            return guid?.value == null ? null : new BLGUID(server, guid);
        }

        /// <summary>
        /// The image for display; null when there are no bytes.
        /// </summary>
        public static ImageData GetImageData(byte[] bytes)
        {
            return bytes == null ? null : new ImageData(bytes);
        }

        /// <summary>
        /// The chosen wallet's id; null when none is chosen (or the user's preferred one is).
        /// </summary>
        public static TGuid PrepareSelected(WalletGroupedSingleSelector selector)
        {
            return PrepareGuid(selector?.Selected);
        }

        /// <summary>
        /// The chosen sites (faces) by name; null when none is chosen.
        /// </summary>
        public static string[] PrepareNetworkNamesArray(FaceFilter faceFilter)
        {
            var names = faceFilter?.SelectedFaces.ToArray();
            return names == null || names.Length == 0 ? null : names;
        }
    
        /// <summary>
        /// A choice among the items of the server's dictionary, starting on the transport's value;
        /// one is needed.
        /// </summary>
        public static TypesSelector GetTypesSelector(string dictionaryId, IServer server, TGuid selected)
        {
            return GetTypesSelector(dictionaryId, server, selected.GetBaseGUID(), false);
        }

        /// <summary>
        /// A choice among the items of the server's dictionary, none chosen yet.
        /// </summary>
        public static TypesSelector GetTypesSelector(string dictionaryId, IServer server, bool allowEmpty)
        {
            return GetTypesSelector<BLBaseGUID>(dictionaryId, server, null, allowEmpty);
        }

        /// <summary>
        /// A choice among the items of the server's dictionary, starting on selected.
        /// </summary>
        public static TypesSelector GetTypesSelector<TKey>(string dictionaryId, IServer server, TKey selected, bool allowEmpty)
        {
            // The languages are keyed by their codes, not by ids.
            var items = dictionaryId == ServerDictionaries.SYNTH_LANGUAGES
                ? SessionDataCache.Instance[server].Languages.Select(language => new KeyValuePair<object, string>(language.Code, language.Name))
                : ((IEnumerable<KeyValuePair<BLBaseGUID, string>>)AllDictionaries.Instance.GetDictionary(dictionaryId, server))
                    .Select(item => new KeyValuePair<object, string>(item.Key, item.Value));
            return new TypesSelector(items, selected, allowEmpty);
        }

        /// <summary>
        /// The id chosen in the selector; null for none.
        /// </summary>
        public static TGuid PrepareSelected(TypesSelector selector)
        {
            return PrepareGuid((BLBaseGUID)selector?.Selected);
        }

        /// <summary>
        /// The value chosen in the selector, such as a language code; default for none.
        /// </summary>
        public static TKey PrepareSelected<TKey>(TypesSelector selector)
        {
            return selector?.Selected == null ? default : (TKey)selector.Selected;
        }

        /// <summary>
        /// The money of the transport; zero for none. showWallet: whether its text names the wallet.
        /// </summary>
        public static Money GetMoney(this TMoney money, bool showWallet = true)
        {
            return money == null ? Money.ZERO : new Money(GetDecimal(money.value), money.walletType.GetBaseGUID(), showWallet);
        }

        public static TMoney PrepareMoney(Money money)
        {
            return new TMoney { value = PrepareDecimal(money.Value), walletType = PrepareGuid(money.WalletId) };
        }

        /// <summary>
        /// The player of the transport; null for none.
        /// </summary>
        public static BLPlayer GetPlayer(TPlayer player, IServer server)
        {
            return player == null ? null : new BLPlayer(player, server);
        }

        /// <summary>
        /// The public info of the player of the transport; null for none.
        /// </summary>
        public static BLPublicPlayerInfo GetPublicPlayerInfo(TPublicPlayerInfo player, IServer server)
        {
            return player == null ? null : new BLPublicPlayerInfo(player, server);
        }

        /// <summary>
        /// The affiliate of the transport; null for none.
        /// </summary>
        public static BLWebmaster GetWebmaster(TWebmaster webmaster, IServer server)
        {
            return webmaster == null ? null : new BLWebmaster(webmaster, server);
        }

        /// <summary>
        /// The local date and time of the transport; null for none.
        /// </summary>
        public static System.DateTime? GetDateTimeNullable(this TLocalDateTime dateTime)
        {
            return dateTime == null ? null : new System.DateTime(dateTime.year, dateTime.month, dateTime.day, dateTime.hour, dateTime.minute, dateTime.second).AddTicks(dateTime.nano / 100);
        }

        public static TLocalDateTime PrepareLocalDateTime(this System.DateTime? dateTime)
        {
            return dateTime == null ? null : new TLocalDateTime
            {
                year = dateTime.Value.Year,
                month = (short)dateTime.Value.Month,
                day = (short)dateTime.Value.Day,
                hour = (sbyte)dateTime.Value.Hour,
                minute = (sbyte)dateTime.Value.Minute,
                second = (sbyte)dateTime.Value.Second,
                nano = (int)(dateTime.Value.Ticks % System.TimeSpan.TicksPerSecond) * 100
            };
        }

        /// <summary>
        /// The local time of day of the transport; zero for none.
        /// </summary>
        public static System.TimeSpan GetTimeSpan(this TLocalTime time)
        {
            return time == null ? System.TimeSpan.Zero : new System.TimeSpan(time.hour, time.minute, time.second).Add(System.TimeSpan.FromTicks(time.nano / 100));
        }

        public static TLocalTime PrepareLocalTime(this System.TimeSpan? time)
        {
            return time == null ? null : time.Value.PrepareLocalTime();
        }

        public static TLocalTime PrepareLocalTime(this System.TimeSpan time)
        {
            return new TLocalTime
            {
                hour = (sbyte)time.Hours,
                minute = (sbyte)time.Minutes,
                second = (sbyte)time.Seconds,
                nano = (int)(time.Ticks % System.TimeSpan.TicksPerSecond) * 100
            };
        }

        /// <summary>
        /// The duration of a transport count of milliseconds.
        /// </summary>
        public static System.TimeSpan GetTimeSpan(this long millis)
        {
            return System.TimeSpan.FromMilliseconds(millis);
        }

        /// <summary>
        /// The duration of a transport count of milliseconds; null for none.
        /// </summary>
        public static System.TimeSpan? GetTimeSpan(long? millis)
        {
            return millis == null ? null : GetTimeSpan(millis.Value);
        }

        /// <summary>
        /// The duration of a transport count of minutes; null for none.
        /// </summary>
        public static System.TimeSpan? GetTimeSpanFromMinutes(int? minutes)
        {
            return minutes == null ? null : System.TimeSpan.FromMinutes(minutes.Value);
        }

        /// <summary>
        /// The duration as whole milliseconds for the transport.
        /// </summary>
        public static long PrepareMilliseconds(this System.TimeSpan time)
        {
            return (long)time.TotalMilliseconds;
        }

        /// <summary>
        /// The duration as whole milliseconds for the transport; null for none.
        /// </summary>
        public static long? PrepareMilliseconds(System.TimeSpan? time)
        {
            return time == null ? null : PrepareMilliseconds(time.Value);
        }
    }
}
