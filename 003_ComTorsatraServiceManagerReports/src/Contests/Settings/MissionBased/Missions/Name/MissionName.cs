/*
 * Pairs a mission name with its language code, which the base LocalizedContent keeps.
 * MissionViewModel builds one for each non-blank name, trimmed, when it saves.
 */
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name
{
    /// <summary>
    /// A mission's name in one language.
    /// </summary>
    internal class MissionName : LocalizedContent
    {
        public MissionName(LanguageCode languageCode, string name)
            : base(languageCode)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
