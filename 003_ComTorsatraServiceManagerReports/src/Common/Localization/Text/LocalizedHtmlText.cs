/*
 * Holds an HTML text together with the language code it is written in, which the base
 * LocalizedContent keeps.
 */
using Com.Torsatra.ServiceManager.Reports.Common.Languages;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.Text
{
    /// <summary>
    /// An HTML text in one language.
    /// </summary>
    public class LocalizedHtmlText : LocalizedContent
    {
        public LocalizedHtmlText(LanguageCode languageCode, string text)
            : base(languageCode)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
