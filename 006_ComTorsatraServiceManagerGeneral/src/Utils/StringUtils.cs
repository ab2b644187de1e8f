using System;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Utils
{
    /// <summary>
    /// Joins strings for display and the clipboard.
    /// </summary>
    public static class StringUtils
    {
        /// <summary>
        /// One line per value, joined with the system line break.
        /// </summary>
        public static string GetMultiLineString(this IEnumerable<string> values)
        {
            return string.Join(Environment.NewLine, values);
        }
    }
}
