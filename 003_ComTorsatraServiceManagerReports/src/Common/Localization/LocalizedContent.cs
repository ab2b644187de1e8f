using System;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization
{
    /// <summary>
    /// The base of a content's variant in one language.
    /// </summary>
    public abstract class LocalizedContent
    {
        protected LocalizedContent(LanguageCode languageCode)
        {
            LanguageCode = languageCode ?? throw new ArgumentNullException(nameof(languageCode));
        }

        public LanguageCode LanguageCode { get; }
    }
}
