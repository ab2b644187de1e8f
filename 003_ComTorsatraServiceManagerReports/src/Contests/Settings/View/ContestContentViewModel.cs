using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Html;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View
{
    /// <summary>
    /// A contest setting's name and description in each of the server's languages; a language
    /// counts as filled when it has a name.
    /// </summary>
    internal class ContestContentViewModel : BaseValidateViewModel
    {
        private ObservableCollection<LocalizedContestContentViewModel> localizedContents = new ObservableCollection<LocalizedContestContentViewModel>();
        private LocalizedContestContentViewModel selectedLocalizedContent;

        public ObservableCollection<LocalizedContestContentViewModel> LocalizedContents
        {
            get => localizedContents;
            private set => SetPropertyValue(ref localizedContents, value);
        }

        public LocalizedContestContentViewModel SelectedLocalizedContent
        {
            get => selectedLocalizedContent;
            set => SetPropertyValue(ref selectedLocalizedContent, value);
        }

        public bool IsFilledAtLeastOneLanguage => LocalizedContents.Any(content => content.IsFilled);

        /// <summary>
        /// One empty content per language of the bean, the first one shown.
        /// </summary>
        public void Init(ContestSettingBean bean)
        {
            LocalizedContents = new ObservableCollection<LocalizedContestContentViewModel>(
                bean.Languages.Select(language => new LocalizedContestContentViewModel(new HtmlTextViewModel()) { Language = language }));
            SelectedLocalizedContent = LocalizedContents.FirstOrDefault();
        }

        /// <summary>
        /// Shows the setting's content; a language the server no longer offers is left out.
        /// </summary>
        public void SetContent(ContestSetting contestSetting)
        {
            foreach (ContestLocalizedContent content in contestSetting.Content)
            {
                LocalizedContestContentViewModel viewModel = LocalizedContents.FirstOrDefault(item => item.Language.Code.Equals(content.LanguageCode));
                if (viewModel != null)
                {
                    viewModel.Name = content.Name;
                    viewModel.Description = content.Description;
                }
            }
        }

        /// <summary>
        /// Writes the filled languages' content into the setting.
        /// </summary>
        public void Save(ContestSetting contestSetting)
        {
            contestSetting.Content = LocalizedContents
                .Where(content => content.IsFilled)
                .Select(content => new ContestLocalizedContent(content.Language.Code, content.Name, content.Description))
                .ToList();
        }
    }
}
