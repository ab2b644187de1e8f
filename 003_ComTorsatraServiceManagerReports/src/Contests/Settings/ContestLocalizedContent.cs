/*
 * Holds a contest setting's name and HTML description for one language code, which the base
 * LocalizedContent keeps.
 */
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// A contest setting's name and description (HTML) in one language.
    /// </summary>
    internal class ContestLocalizedContent : LocalizedContent
    {
        public ContestLocalizedContent(LanguageCode languageCode, string name, string description)
            : base(languageCode)
        {
            Name = name;
            Description = description;
        }

        public string Name { get; }

        /// <summary>
        /// The description is kept as given; the constructor checks nothing.
        /// </summary>
        public string Description { get; }
    }
}
