using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.View
{
    /// <summary>
    /// The base of the editor of a content's variant in one language, shown as the language's tab.
    /// </summary>
    public abstract class LocalizedContentViewModel : BaseValidateViewModel
    {
        private Language language;

        public Language Language
        {
            get => language;
            set => SetPropertyValue(ref language, value);
        }

        /// <summary>
        /// True while nothing is entered in this language, so no variant of it is kept.
        /// </summary>
        private bool isFilled;

        /// <summary>
        /// Whether the language's content is filled in; content that sets it counts as empty while unfilled.
        /// </summary>
        public bool IsFilled
        {
            get => isFilled;
            set => SetPropertyValue(ref isFilled, value);
        }

        public virtual bool IsEmpty => !IsFilled;
    }
}
