using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    public static partial class TLConverter
    {
        /// <summary>
        /// The game attributes by name, true for an included one and false for an excluded one;
        /// empty for none.
        /// </summary>
        public static IReadOnlyDictionary<string, bool> ConvertToDictionaryAttributes(TQuickSeatGameAttribute[] attributes)
        {
            return (attributes ?? new TQuickSeatGameAttribute[0]).ToDictionary(attribute => attribute.name, attribute => attribute.include);
        }
    }
}
