using System.IO;
using DevExpress.Mvvm;
using Microsoft.Win32;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.OrientedBanner.View
{
    /// <summary>
    /// The editor of the OrientedBanner content in one language.
    /// </summary>
    internal class OrientedBannerLocalizedNewsContentViewModel : NewsLocalizedContentViewModel<OrientedBannerNewsLocalizedContent>
    {
        private FileStorageItem landscapeImage;
        private FileStorageItem portraitImage;

        public OrientedBannerLocalizedNewsContentViewModel()
        {
            LoadLandscapeImageCommand = new DelegateCommand(() => LandscapeImage = ChooseImage() ?? LandscapeImage);
            LoadPortraitImageCommand = new DelegateCommand(() => PortraitImage = ChooseImage() ?? PortraitImage);
        }

        /// <summary>
        /// The image; a file chosen by the user is a new one of the storage.
        /// </summary>
        public FileStorageItem LandscapeImage
        {
            get => landscapeImage;
            set => SetPropertyValue(ref landscapeImage, value);
        }

        /// <summary>
        /// The image; a file chosen by the user is a new one of the storage.
        /// </summary>
        public FileStorageItem PortraitImage
        {
            get => portraitImage;
            set => SetPropertyValue(ref portraitImage, value);
        }

        public DelegateCommand LoadLandscapeImageCommand { get; }

        public DelegateCommand LoadPortraitImageCommand { get; }

        /// <summary>
        /// An image file the user chooses, as a new file of the storage; null when none is chosen.
        /// </summary>
        private static FileStorageItem ChooseImage()
        {
            var dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp" };
            return dialog.ShowDialog() == true ? new FileStorageItem(Path.GetFileName(dialog.FileName), File.ReadAllBytes(dialog.FileName)) : null;
        }

        public override bool IsEmpty => LandscapeImage == null && PortraitImage == null;

        public override void Init(NewsBean bean, IReadOnlyCollection<InternalLinkType> linkTypes)
        {
        }

        public override void SetData(InternalLinksData internalLinksData)
        {
            // The format has no links.
        }

        public override void SetLocalizedContent(OrientedBannerNewsLocalizedContent localizedNewsContent)
        {
            LandscapeImage = localizedNewsContent.LandscapeImage;
            PortraitImage = localizedNewsContent.PortraitImage;
        }

        public override OrientedBannerNewsLocalizedContent GetLocalizedContent()
        {
            return new OrientedBannerNewsLocalizedContent(Language.Code, LandscapeImage, PortraitImage);
        }
    }

    /// <summary>
    /// The editor of a news record's OrientedBanner content, a tab per language.
    /// </summary>
    internal class OrientedBannerNewsContentViewModel : NewsContentViewModel<OrientedBannerLocalizedNewsContentViewModel, OrientedBannerNewsLocalizedContent>
    {
        public OrientedBannerNewsContentViewModel()
            : base(NewsContentFormat.OrientedBanner, "Oriented banner")
        {
        }

        protected override OrientedBannerLocalizedNewsContentViewModel CreateLocalizedViewModel()
        {
            return new OrientedBannerLocalizedNewsContentViewModel();
        }

        protected override INewsContent<OrientedBannerNewsLocalizedContent> CreateContent(IReadOnlyList<OrientedBannerNewsLocalizedContent> localizedContents)
        {
            return new OrientedBannerNewsContent(localizedContents);
        }
    }
}
