using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization
{
    /// <summary>
    /// A content's variants, one a language; setting them replaces the variants held before.
    /// </summary>
    public class MultiLanguageContent<T> where T : LocalizedContent
    {
        private List<T> localizedContent;

        public MultiLanguageContent(IReadOnlyList<T> localizedContent)
        {
            SetLocalizedContent(localizedContent);
        }

        public IReadOnlyList<T> LocalizedContent => localizedContent;

        /// <summary>
        /// Keeps a copy of the list, so later changes to the caller's list do not reach it.
        /// </summary>
        public void SetLocalizedContent(IReadOnlyList<T> content)
        {
            localizedContent = content.ToList();
        }
    }
}
