using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Common.TextSources
{
    /// <summary>
    /// Shows a composed text in a rich-text view.
    /// </summary>
    public static class TextSourceFormatter
    {
        /// <summary>
        /// The pieces as HTML: each piece escaped, the pieces joined by line breaks; empty for none.
        /// </summary>
        public static string Format(BLTextSources textSources)
        {
            if (textSources == null)
            {
                return string.Empty;
            }

            return string.Join("<br>", textSources.Texts.Select(System.Net.WebUtility.HtmlEncode));
        }
    }
}
