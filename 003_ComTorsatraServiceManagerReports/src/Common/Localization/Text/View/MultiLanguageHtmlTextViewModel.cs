using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Html;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.Text.View
{
    /// <summary>
    /// An HTML text in several languages, one tab per language; the default language comes first.
    /// </summary>
    public class MultiLanguageHtmlTextViewModel : BaseValidateViewModel
    {
        public ObservableCollection<HtmlTextLocalizedContentViewModel> Contents { get; } = new ObservableCollection<HtmlTextLocalizedContentViewModel>();

        private HtmlTextLocalizedContentViewModel selectedContent;

        public HtmlTextLocalizedContentViewModel SelectedContent
        {
            get => selectedContent;
            set => SetPropertyValue(ref selectedContent, value);
        }

        /// <summary>
        /// Adds an empty tab for each language, the default one first and selected.
        /// </summary>
        public void AddLocalizedContent(IEnumerable<Language> languages, LanguageCode defaultLanguageCode)
        {
            foreach (var language in (languages ?? Enumerable.Empty<Language>()).OrderBy(language => !language.Code.Equals(defaultLanguageCode)))
            {
                Contents.Add(new HtmlTextLocalizedContentViewModel { Language = language, IsReadOnly = IsReadOnly });
            }

            SelectedContent = Contents.FirstOrDefault();
        }

        /// <summary>
        /// Fills the tabs of the languages the texts are in; texts in other languages are dropped.
        /// </summary>
        public void SetContent(IEnumerable<LocalizedHtmlText> texts)
        {
            foreach (var text in texts)
            {
                var content = Contents.FirstOrDefault(item => item.Language.Code.Equals(text.LanguageCode));
                if (content != null)
                {
                    content.Text.TextWithHtmlEditorMode = text.Text;
                    content.IsFilled = !string.IsNullOrEmpty(text.Text);
                }
            }
        }

        /// <summary>
        /// The texts of the filled tabs.
        /// </summary>
        public List<LocalizedHtmlText> GetContent()
        {
            return Contents.Where(content => !string.IsNullOrEmpty(content.Text.TextWithHtmlEditorMode))
                           .Select(content => new LocalizedHtmlText(content.Language.Code, content.Text.TextWithHtmlEditorMode))
                           .ToList();
        }
    }

    /// <summary>
    /// The tab of one language: its HTML text.
    /// </summary>
    public class HtmlTextLocalizedContentViewModel : LocalizedContentViewModel
    {
        public HtmlTextViewModel Text { get; } = new HtmlTextViewModel();
    }
}
