/*
 * Edits short-and-full news content. A language editor holds a title, a short text, a full text
 * and an internal link for one language. The outer editor has its base class create one language
 * editor per server language and join the non-empty ones into a ShortFullNewsContent. A language
 * editor's link editor is made in Init, so Init must run before SetData has any effect and before
 * SetLocalizedContent or GetLocalizedContent are called.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks.View;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.ShortFull.View
{
    /// <summary>
    /// The editor of the ShortFull content in one language.
    /// </summary>
    internal class ShortFullLocalizedNewsContentViewModel : NewsLocalizedContentViewModel<ShortFullNewsLocalizedContent>
    {
        /// <summary>
        /// Kept from the constructor until Init, which uses it to make the link editor.
        /// </summary>
        private readonly InternalLinkViewModelFactory factory;

        private string title;
        private string shortText;
        private string fullText;

        public ShortFullLocalizedNewsContentViewModel(InternalLinkViewModelFactory factory)
        {
            this.factory = factory;
        }

        public string Title
        {
            get => title;
            set => SetPropertyValue(ref title, value);
        }

        public string ShortText
        {
            get => shortText;
            set => SetPropertyValue(ref shortText, value);
        }

        public string FullText
        {
            get => fullText;
            set => SetPropertyValue(ref fullText, value);
        }

        /// <summary>
        /// The link of the variant.
        /// </summary>
        public InternalLinkViewModel Link { get; private set; }

        /// <summary>
        /// Only the three texts count, and text that is only whitespace counts as empty; a variant
        /// with only a link set is empty, so GetContent drops it.
        /// </summary>
        public override bool IsEmpty => string.IsNullOrWhiteSpace(Title) && string.IsNullOrWhiteSpace(ShortText) && string.IsNullOrWhiteSpace(FullText);

        public override void Init(NewsBean bean, IReadOnlyCollection<InternalLinkType> linkTypes)
        {
            Link = factory.Create(linkTypes);
        }

        public override void SetData(InternalLinksData internalLinksData)
        {
            // The ?. skips the call while Init has not yet made the link editor.
            Link?.SetData(internalLinksData);
        }

        public override void SetLocalizedContent(ShortFullNewsLocalizedContent localizedNewsContent)
        {
            Title = localizedNewsContent.Title;
            ShortText = localizedNewsContent.ShortText;
            FullText = localizedNewsContent.FullText;
            // Link is set only in Init, so Init must have run before this.
            Link.SetLink(localizedNewsContent.Link);
        }

        public override ShortFullNewsLocalizedContent GetLocalizedContent()
        {
            // Texts are passed on as they are, nulls and whitespace included; only IsEmpty looks
            // past whitespace.
            return new ShortFullNewsLocalizedContent(Language.Code, Title, ShortText, FullText, Link.GetLink());
        }
    }

    /// <summary>
    /// The editor of a news record's ShortFull content, a tab per language.
    /// </summary>
    internal class ShortFullNewsContentViewModel : NewsContentViewModel<ShortFullLocalizedNewsContentViewModel, ShortFullNewsLocalizedContent>
    {
        private readonly InternalLinkViewModelFactory factory;

        public ShortFullNewsContentViewModel(InternalLinkViewModelFactory factory)
            : base(NewsContentFormat.ShortFull, "Short and full text")
        {
            this.factory = factory;
        }

        /// <summary>
        /// The base Init calls this once per language, and every editor it makes gets this same
        /// factory.
        /// </summary>
        protected override ShortFullLocalizedNewsContentViewModel CreateLocalizedViewModel()
        {
            return new ShortFullLocalizedNewsContentViewModel(factory);
        }

        protected override INewsContent<ShortFullNewsLocalizedContent> CreateContent(IReadOnlyList<ShortFullNewsLocalizedContent> localizedContents)
        {
            return new ShortFullNewsContent(localizedContents);
        }
    }
}
