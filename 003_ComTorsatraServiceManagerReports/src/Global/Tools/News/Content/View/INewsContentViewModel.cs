using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.View
{
    /// <summary>
    /// The editor of a news record's content in one format, with an editor (T) per language.
    /// </summary>
    internal interface INewsContentViewModel<out T> where T : LocalizedContentViewModel
    {
        NewsContentFormat NewsContentFormat { get; }

        string Caption { get; }

        IReadOnlyList<T> LocalizedContentViewModels { get; }

        /// <summary>
        /// Makes an editor per language of the bean, whose links may be of the link types.
        /// </summary>
        void Init(NewsBean bean, IReadOnlyCollection<InternalLinkType> linkTypes);

        void SetData(InternalLinksData internalLinksData);

        /// <summary>
        /// Shows the content; its variants go to the editors of their languages.
        /// </summary>
        void SetContent(INewsContent<LocalizedContent> content);

        /// <summary>
        /// The content entered: the variants of the languages something is entered in.
        /// </summary>
        INewsContent<LocalizedContent> GetContent();
    }
}
