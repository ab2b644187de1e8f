/*
 * Base of the news content editors. Init builds one language editor per server language, default
 * language first, and selects the first one. SetData forwards link data to every language editor.
 * SetContent fills the editors from saved content by language code, and GetContent joins the
 * non-empty editors into content of the concrete type. Init must run before SetContent, because
 * SetContent only writes into editors that Init created.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.View
{
    /// <summary>
    /// The base of the content editors: a tab (TLocalized) per language of the server, the default
    /// language first; a content needs something entered in at least one language.
    /// </summary>
    internal abstract class NewsContentViewModel<TLocalized, V> : BaseValidateViewModel, INewsContentViewModel<TLocalized>
        where TLocalized : NewsLocalizedContentViewModel<V>
        where V : LocalizedContent
    {
        private TLocalized selectedLocalizedContentViewModel;

        protected NewsContentViewModel(NewsContentFormat format, string caption)
        {
            NewsContentFormat = format;
            Caption = caption;
        }

        public NewsContentFormat NewsContentFormat { get; }

        public string Caption { get; }

        public ObservableCollection<TLocalized> LocalizedViewModels { get; } = new ObservableCollection<TLocalized>();

        public IReadOnlyList<TLocalized> LocalizedContentViewModels => LocalizedViewModels;

        public TLocalized SelectedLocalizedContentViewModel
        {
            get => selectedLocalizedContentViewModel;
            set => SetPropertyValue(ref selectedLocalizedContentViewModel, value);
        }

        public void Init(NewsBean bean, IReadOnlyCollection<InternalLinkType> linkTypes)
        {
            LocalizedViewModels.Clear();
            // OrderBy is stable, so the default language goes first and the others keep the
            // server's order: with languages en, de and fr and default de, the tabs are de, en,
            // fr.
            foreach (var language in bean.Languages.OrderBy(language => Equals(language.Code, bean.DefaultLanguageCode) ? 0 : 1))
            {
                var viewModel = CreateLocalizedViewModel();
                // Set before the editor's own Init, so that GetLocalizedContent later tags the
                // variant with this language.
                viewModel.Language = language;
                viewModel.Init(bean, linkTypes);
                LocalizedViewModels.Add(viewModel);
            }

            // Null when the server has no languages.
            SelectedLocalizedContentViewModel = LocalizedViewModels.FirstOrDefault();
        }

        public void SetData(InternalLinksData internalLinksData)
        {
            foreach (var viewModel in LocalizedViewModels)
            {
                viewModel.SetData(internalLinksData);
            }
        }

        /// <summary>
        /// A variant of a language the server no longer has is dropped.
        /// </summary>
        public void SetContent(INewsContent<LocalizedContent> content)
        {
            // OfType keeps only variants of this editor's concrete type and skips any others.
            foreach (var localizedContent in content.LocalizedContents.OfType<V>())
            {
                // The first editor with an equal language code gets the variant; when none
                // matches, the ?. drops it.
                LocalizedViewModels.FirstOrDefault(viewModel => Equals(viewModel.Language.Code, localizedContent.LanguageCode))?.SetLocalizedContent(localizedContent);
            }
        }

        public INewsContent<LocalizedContent> GetContent()
        {
            // Empty editors are left out, so the content may have fewer variants than there are
            // languages, or none at all.
            return CreateContent(LocalizedViewModels.Where(viewModel => !viewModel.IsEmpty).Select(viewModel => viewModel.GetLocalizedContent()).ToList());
        }

        protected abstract TLocalized CreateLocalizedViewModel();

        protected abstract INewsContent<V> CreateContent(IReadOnlyList<V> localizedContents);

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Checked only when validation is asked for LocalizedViewModels. With no languages at
            // all, All returns true and the error is raised.
            if (propertyName == nameof(LocalizedViewModels) && LocalizedViewModels.All(viewModel => viewModel.IsEmpty))
            {
                yield return new ValidationError("The content must be entered in at least one language", false);
            }
        }
    }
}
