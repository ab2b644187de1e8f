using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// Turns business values into their transport form.
    /// </summary>
    public static class BLHelper
    {
        public static TGuid PrepareGuid(BLBaseGUID guid)
        {
            return guid == null ? null : new TGuid { value = guid.Value };
        }

        public static TGuid[] PrepareGuidArray(this IEnumerable<BLBaseGUID> guids)
        {
            return guids?.Select(PrepareGuid).ToArray();
        }

        /// <summary>
        /// The id as an operator types it into a filter; empty for none.
        /// </summary>
        public static string GuidToShortString(BLBaseGUID guid)
        {
            return guid?.Value ?? string.Empty;
        }

        /// <summary>
        /// The id an operator typed into a filter; null for a blank text.
        /// </summary>
        public static BLBaseGUID StringToGuid(string text)
        {
            return string.IsNullOrWhiteSpace(text) ? null : new BLBaseGUID(text.Trim());
        }

        /// <summary>
        /// One message per line, for showing a list of errors in one message box.
        /// </summary>
        public static string GetStringFromList(this ICollection<string> list)
        {
            return string.Join("\n", list);
        }

        /// <summary>
        /// The short form of the id people read, as GuidToShortString gives it.
        /// </summary>
        public static string ToShortString(this BLBaseGUID guid)
        {
            return GuidToShortString(guid);
        }
    }
}
