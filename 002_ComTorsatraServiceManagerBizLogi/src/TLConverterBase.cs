using System;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// Turns transport values into business values, for the parts below the reports.
    /// </summary>
    public static class TLConverterBase
    {
        /// <summary>
        /// The id of a transport guid; null for none.
        /// </summary>
        public static BLBaseGUID GetBaseGUID(this TGuid guid)
        {
            return guid?.value == null ? null : new BLBaseGUID(guid);
        }

        /// <summary>
        /// The date and time of a transport date field; DateTime.MinValue for none.
        /// </summary>
        public static DateTime GetDateTime(this DateTime? value)
        {
            return value ?? DateTime.MinValue;
        }
    }
}
