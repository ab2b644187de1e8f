using System;
using System.Collections.Generic;
using System.Linq;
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
        /// The ids of transport guids, those set alone; empty for none.
        /// </summary>
        public static List<BLBaseGUID> GetGUIDsList(this TGuid[] guids)
        {
            return (guids ?? new TGuid[0]).Select(GetBaseGUID).Where(guid => guid != null).ToList();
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
