/*
 * Compares language rows in three steps, each used only when the earlier ones tie: the default
 * language first, then whether a non-blank name is set, then the language name in the current
 * culture.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.LocalizedText
{
    /// <summary>
    /// Orders language rows: the default language first, then the rows that have a name, then by
    /// language name.
    /// </summary>
    public class LocalizedTextComparer : IComparer<LocalizedTextViewModel>
    {
        private readonly LanguageCode defaultLanguageCode;

        public LocalizedTextComparer(LanguageCode defaultLanguageCode)
        {
            this.defaultLanguageCode = defaultLanguageCode;
        }

        public int Compare(LocalizedTextViewModel x, LocalizedTextViewModel y)
        {
            // Comparing y to x puts true first: if x is the default and y is not,
            // false.CompareTo(true) gives -1 and x sorts first.
            var byDefault = IsDefault(y).CompareTo(IsDefault(x));
            if (byDefault != 0)
            {
                return byDefault;
            }
            var byName = HasName(y).CompareTo(HasName(x));
            if (byName != 0)
            {
                return byName;
            }
            return string.Compare(x?.Language?.Name, y?.Language?.Name, StringComparison.CurrentCulture);
        }

        private bool IsDefault(LocalizedTextViewModel model)
        {
            return model != null && model.LanguageCode.Equals(defaultLanguageCode);
        }

        private static bool HasName(LocalizedTextViewModel model)
        {
            // A name of only spaces counts as no name, and a null row has neither a name nor the
            // default language.
            return !string.IsNullOrEmpty(model?.Name?.Trim());
        }
    }
}
