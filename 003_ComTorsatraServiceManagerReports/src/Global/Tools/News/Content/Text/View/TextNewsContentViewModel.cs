/*
 * Edits plain-text news content. A language editor holds a title, a text and an internal link for
 * one language. The outer editor has its base class make one language editor per server language
 * and gather the non-empty ones into a TextNewsContent. Each language editor's link editor comes
 * from Init, which must run before content is set or read.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks.View;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Text.View
{
    /// <summary>
    /// The editor of the Text content in one language.
    /// </summary>
    internal class TextLocalizedNewsContentViewModel : NewsLocalizedContentViewModel<TextNewsLocalizedContent>
    {
        /// <summary>
        /// Used only in Init to make this language's link editor.
        /// </summary>
        private readonly InternalLinkViewModelFactory factory;

        private string title;
        private string text;

        public TextLocalizedNewsContentViewModel(InternalLinkViewModelFactory factory)
        {
            this.factory = factory;
        }

        public string Title
        {
            get => title;
            set => SetPropertyValue(ref title, value);
        }

        public string Text
        {
            get => text;
            set => SetPropertyValue(ref text, value);
        }

        /// <summary>
        /// The link of the variant.
        /// </summary>
        public InternalLinkViewModel Link { get; private set; }

        /// <summary>
        /// A variant with only whitespace, or with only a link, counts as empty: Title " " with
        /// Text null gives true, and the variant is left out.
        /// </summary>
        public override bool IsEmpty => string.IsNullOrWhiteSpace(Title) && string.IsNullOrWhiteSpace(Text);

        public override void Init(NewsBean bean, IReadOnlyCollection<InternalLinkType> linkTypes)
        {
            Link = factory.Create(linkTypes);
        }

        public override void SetData(InternalLinksData internalLinksData)
        {
            // Skipped while Link is still null, before Init.
            Link?.SetData(internalLinksData);
        }

        public override void SetLocalizedContent(TextNewsLocalizedContent localizedNewsContent)
        {
            Title = localizedNewsContent.Title;
            Text = localizedNewsContent.Text;
            // Needs Init first, because Link is null until then.
            Link.SetLink(localizedNewsContent.Link);
        }

        public override TextNewsLocalizedContent GetLocalizedContent()
        {
            // The variant is tagged with the editor's language code, which the base editor sets
            // before Init.
            return new TextNewsLocalizedContent(Language.Code, Title, Text, Link.GetLink());
        }
    }

    /// <summary>
    /// The editor of a news record's Text content, a tab per language.
    /// </summary>
    internal class TextNewsContentViewModel : NewsContentViewModel<TextLocalizedNewsContentViewModel, TextNewsLocalizedContent>
    {
        private readonly InternalLinkViewModelFactory factory;

        public TextNewsContentViewModel(InternalLinkViewModelFactory factory)
            : base(NewsContentFormat.Text, "Text")
        {
            this.factory = factory;
        }

        /// <summary>
        /// Every language editor gets the same link factory.
        /// </summary>
        protected override TextLocalizedNewsContentViewModel CreateLocalizedViewModel()
        {
            return new TextLocalizedNewsContentViewModel(factory);
        }

        protected override INewsContent<TextNewsLocalizedContent> CreateContent(IReadOnlyList<TextNewsLocalizedContent> localizedContents)
        {
            return new TextNewsContent(localizedContents);
        }
    }
}
