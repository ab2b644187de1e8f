using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.LocalizedText
{
    /// <summary>
    /// A text's name and body in one language, shown as that language's row.
    /// </summary>
    public class LocalizedTextViewModel : BaseValidateViewModel
    {
        private string name;
        private string text;

        public LocalizedTextViewModel(Language language)
        {
            Language = language;
        }

        public Language Language { get; }

        public LanguageCode LanguageCode => Language.Code;

        public string Name
        {
            get => name;
            set
            {
                if (SetPropertyValue(ref name, value))
                {
                    OnNameChanged();
                }
            }
        }

        public string Text
        {
            get => text;
            set => SetPropertyValue(ref text, value);
        }

        /// <summary>
        /// Called after the name has changed.
        /// </summary>
        protected virtual void OnNameChanged()
        {
        }
    }
}
