/*
 * Builds the content editors for a list of news content formats, one editor per format. Every
 * editor whose format has links gets the shared link factory. The messenger is only stored and
 * exposed here; nothing in this class uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Banner.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.IconText.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.OrientedBanner.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.ShortFull.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Text.View;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.View
{
    /// <summary>
    /// Makes the content editors of a news category's formats; their link editors come from the
    /// link factory, which shares the editor's messenger.
    /// </summary>
    internal class NewsContentViewModelFactory
    {
        /// <summary>
        /// Passed to every editor except the oriented-banner one, which takes no link factory.
        /// </summary>
        private readonly InternalLinkViewModelFactory internalLinkViewModelFactory;

        public NewsContentViewModelFactory(InternalLinkViewModelFactory internalLinkViewModelFactory, IMessenger messenger)
        {
            this.internalLinkViewModelFactory = internalLinkViewModelFactory;
            Messenger = messenger;
        }

        public IMessenger Messenger { get; }

        /// <summary>
        /// An editor per format, in the formats' order.
        /// </summary>
        public IReadOnlyList<INewsContentViewModel<LocalizedContentViewModel>> CreateViewModels(IEnumerable<NewsContentFormat> formats)
        {
            // ToList makes the editors at once, in the order given; a format listed twice gives
            // two separate editors.
            return formats.Select(Create).ToList();
        }

        private INewsContentViewModel<LocalizedContentViewModel> Create(NewsContentFormat format)
        {
            // Each case handles one format, so a new format needs its own case here or creation
            // throws.
            switch (format)
            {
                case NewsContentFormat.Banner:
                    return new BannerNewsContentViewModel(internalLinkViewModelFactory);
                case NewsContentFormat.IconText:
                    return new IconTextNewsContentViewModel(internalLinkViewModelFactory);
                case NewsContentFormat.OrientedBanner:
                    // Made without the link factory, to match oriented-banner variants, which
                    // carry only images.
                    return new OrientedBannerNewsContentViewModel();
                case NewsContentFormat.ShortFull:
                    return new ShortFullNewsContentViewModel(internalLinkViewModelFactory);
                case NewsContentFormat.Text:
                    return new TextNewsContentViewModel(internalLinkViewModelFactory);
                default:
                    // Any value outside these five cases, such as a number cast to the enum, ends
                    // in this exception.
                    throw new ArgumentOutOfRangeException(nameof(format), format, "Unknown news content format");
            }
        }
    }
}
