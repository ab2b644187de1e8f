/*
 * Format strings for DevExpress's HTML-like text markup, with converters that turn that markup and
 * line ends into standard HTML. The templates containing {0} and {1} are string.Format patterns.
 * The _OPEN and _CLOSE constants bracket text that is assembled by hand. ConvertToStandardHtmlTags
 * rewrites the size and color tags as font tags, and both converters turn line ends into break
 * tags.
 */
using System.Text;

namespace Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common
{
    public static class DevExpressHtmlTags
    {
        public const string NBSP = "<nbsp>";

        public const string BOLD = "<b>{0}</b>";

        public const string STRIKEOUT = "<s>{0}</s>";

        public const string STRIKEOUT_OPEN = "<s>";

        public const string STRIKEOUT_CLOSE = "</s>";

        public const string ITALIC = "<i>{0}</i>";

        public const string UNDERLINE = "<u>{0}</u>";

        public const string LINK = "<href={0}>{1}</href>";

        public const string COLOR = "<color={0}>{1}</color>";

        public const string BACKCOLOR = "<backcolor={0}>{1}</backcolor>";

        public const string COLOR_GRAY = "<color=gray>{0}</color>";

        public const string COLOR_GRAY_OPEN = "<color=gray>{0}</color>";

        public const string COLOR_CLOSE = "</color>";

        public const string BREAK = "<br>";

        public const string HYPERLINK = "<href>{0}</href>";

        public const string IMAGE = "<image={0}>";

        public const string FONT_SIZE_OPEN = "<font size={0}>";

        public const string FONT_COLOR_GRAY_OPEN = "<font color=#AAAAAA>";

        public const string FONT_COLOR = "<font color={0}>{1}</font>";

        public const string FONT_CLOSE = "</font>";

        public const string SIZE = "<size={0}>{1}</size>";

        public const string SIZE_OPEN = "<size={0}>";

        public const string SIZE_CLOSE = "</size>";

        public const string CENTER = "<center>{0}</center>";

        public const string SUPERSCRIPT = "<sup>{0}</sup>";

        public static string ConvertToStandardHtmlTags(string text)
        {
            // Null, empty or whitespace-only text is returned as given, without line-end
            // conversion.
            if (string.IsNullOrWhiteSpace(text))
            {
                return text;
            }
            
            StringBuilder builder = new StringBuilder(text);

            // Only the prefix of each opening tag is replaced, so its value carries over. For
            // example, "<size=10>a</size>" becomes "<font size=10>a</font>", and
            // "<color=red>b</color>" becomes "<font color=red>b</font>".
            builder.Replace("<size=", "<font size=");
            builder.Replace(SIZE_CLOSE, FONT_CLOSE);
            builder.Replace("<color=", "<font color=");
            builder.Replace(COLOR_CLOSE, FONT_CLOSE);

            ReplaceEndOfLines(builder);

            return builder.ToString();
        }

        private static void ReplaceEndOfLines(StringBuilder builder)
        {
            // "\r\n" must be replaced before "\n". Otherwise each Windows line end would leave a
            // stray "\r" in front of the break tag.
            builder.Replace("\r\n", BREAK);
            builder.Replace("\n", BREAK);
        }

        /// <summary>
        /// There is no null guard here. A StringBuilder built from null is empty, so null input
        /// returns an empty string.
        /// </summary>
        public static string ReplaceEndOfLines(string text)
        {
            var builder = new StringBuilder(text);

            ReplaceEndOfLines(builder);

            return builder.ToString();
        }
    }
}
