using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.Text.View
{
    /// <summary>
    /// A plain text (such as a name) in several languages, one tab per language; the default language
    /// comes first and must be filled.
    /// </summary>
    public class MultiLanguageTextViewModel : BaseValidateViewModel
    {
        private TextLocalizedContentViewModel selectedContent;

        public ObservableCollection<TextLocalizedContentViewModel> Contents { get; } = new ObservableCollection<TextLocalizedContentViewModel>();

        public TextLocalizedContentViewModel SelectedContent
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
                Contents.Add(new TextLocalizedContentViewModel(language.Code.Equals(defaultLanguageCode)) { Language = language });
            }

            SelectedContent = Contents.FirstOrDefault();
        }

        /// <summary>
        /// Fills the tabs of the languages the texts are in; texts in other languages are dropped.
        /// </summary>
        public void SetContent(IDictionary<LanguageCode, string> texts)
        {
            foreach (var text in texts)
            {
                var content = Contents.FirstOrDefault(item => item.Language.Code.Equals(text.Key));
                if (content != null)
                {
                    content.Text = text.Value;
                }
            }
        }

        /// <summary>
        /// The texts of the filled tabs by language.
        /// </summary>
        public IDictionary<LanguageCode, string> GetContent()
        {
            return Contents.Where(content => content.IsFilled).ToDictionary(content => content.Language.Code, content => content.Text);
        }
    }

    /// <summary>
    /// The tab of one language: its text; the default language's text is required.
    /// </summary>
    public class TextLocalizedContentViewModel : LocalizedContentViewModel
    {
        private readonly bool required;
        private string text;

        public TextLocalizedContentViewModel(bool required)
        {
            this.required = required;
        }

        public string Text
        {
            get => text;
            set
            {
                if (SetPropertyValue(ref text, value))
                {
                    IsFilled = !string.IsNullOrWhiteSpace(value);
                }
            }
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(Text) && required && !IsFilled)
            {
                yield return new ValidationError("The name in the default language is required");
            }
        }
    }
}
