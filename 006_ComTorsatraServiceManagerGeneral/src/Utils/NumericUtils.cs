using System.Globalization;

namespace Com.Torsatra.ServiceManager.Utils
{
    /// <summary>
    /// Reads numbers typed into editors.
    /// </summary>
    public static class NumericUtils
    {
        /// <summary>
        /// The number of the text as the current culture writes it; 0 for a text that is not one.
        /// </summary>
        public static double ParseDouble(string text)
        {
            return double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out var value) ? value : 0d;
        }
    }
}
