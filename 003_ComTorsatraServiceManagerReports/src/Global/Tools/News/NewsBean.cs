/*
 * Set of server lookups that NewsActionLogic fills from session data and dictionaries and passes
 * to the editor's view model through Init. NewsTypes maps each configured news-type id to its
 * display name, and FacesByDomains groups site names by domain.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.WeekDay;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    internal class NewsBean
    {
        public string ServerUrl { get; set; }
        public IDictionary<BLBaseGUID, string> NewsTypes { get; set; }
        public NewsTypesConfig NewsTypesConfig { get; set; }
        public IReadOnlyDictionary<string, IReadOnlyList<string>> FacesByDomains { get; set; }
        public IReadOnlyList<WeekDayName> WeekDayNames { get; set; }
        public IReadOnlyList<BLNewsTextParameter> NewsTextParameters { get; set; }
        public IReadOnlyList<Language> Languages { get; set; }
        public LanguageCode DefaultLanguageCode { get; set; }
    }
}
