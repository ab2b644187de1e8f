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

        public static TGuid[] PrepareGuidArray(IEnumerable<BLBaseGUID> guids)
        {
            return guids?.Select(PrepareGuid).ToArray();
        }

        /// <summary>
        /// One message per line, for showing a list of errors in one message box.
        /// </summary>
        public static string GetStringFromList(this ICollection<string> list)
        {
            return string.Join("\n", list);
        }
    }
}
