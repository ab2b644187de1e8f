using System.IO;
using DevExpress.Mvvm;
using Microsoft.Win32;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Banner.View
{
    /// <summary>
    /// The editor of the Banner content in one language.
    /// </summary>
    internal class BannerLocalizedNewsContentViewModel : NewsLocalizedContentViewModel<BannerNewsLocalizedContent>
    {
        private readonly InternalLinkViewModelFactory factory;

        private FileStorageItem image;

        public BannerLocalizedNewsContentViewModel(InternalLinkViewModelFactory factory)
        {
            LoadImageCommand = new DelegateCommand(() => Image = ChooseImage() ?? Image);
            this.factory = factory;
        }

        /// <summary>
        /// The image; a file chosen by the user is a new one of the storage.
        /// </summary>
        public FileStorageItem Image
        {
            get => image;
            set => SetPropertyValue(ref image, value);
        }

        /// <summary>
        /// The link of the variant.
        /// </summary>
        public InternalLinkViewModel Link { get; private set; }

        public DelegateCommand LoadImageCommand { get; }

        /// <summary>
        /// An image file the user chooses, as a new file of the storage; null when none is chosen.
        /// </summary>
        private static FileStorageItem ChooseImage()
        {
            var dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp" };
            return dialog.ShowDialog() == true ? new FileStorageItem(Path.GetFileName(dialog.FileName), File.ReadAllBytes(dialog.FileName)) : null;
        }

        public override bool IsEmpty => Image == null;

        public override void Init(NewsBean bean, IReadOnlyCollection<InternalLinkType> linkTypes)
        {
            Link = factory.Create(linkTypes);
        }

        public override void SetData(InternalLinksData internalLinksData)
        {
            Link?.SetData(internalLinksData);
        }

        public override void SetLocalizedContent(BannerNewsLocalizedContent localizedNewsContent)
        {
            Image = localizedNewsContent.Image;
            Link.SetLink(localizedNewsContent.Link);
        }

        public override BannerNewsLocalizedContent GetLocalizedContent()
        {
            return new BannerNewsLocalizedContent(Language.Code, Image, Link.GetLink());
        }
    }

    /// <summary>
    /// The editor of a news record's Banner content, a tab per language.
    /// </summary>
    internal class BannerNewsContentViewModel : NewsContentViewModel<BannerLocalizedNewsContentViewModel, BannerNewsLocalizedContent>
    {
        private readonly InternalLinkViewModelFactory factory;

        public BannerNewsContentViewModel(InternalLinkViewModelFactory factory)
            : base(NewsContentFormat.Banner, "Banner")
        {
            this.factory = factory;
        }

        protected override BannerLocalizedNewsContentViewModel CreateLocalizedViewModel()
        {
            return new BannerLocalizedNewsContentViewModel(factory);
        }

        protected override INewsContent<BannerNewsLocalizedContent> CreateContent(IReadOnlyList<BannerNewsLocalizedContent> localizedContents)
        {
            return new BannerNewsContent(localizedContents);
        }
    }
}
