/*
 * Edits the icon-and-text news content. Each language editor holds an icon file, a title, a text
 * and an internal link. The outer editor has its base class create one language editor per server
 * language and gather their values into an IconTextNewsContent. A language editor must get Init
 * before SetLocalizedContent or GetLocalizedContent, because Init is where its link editor is
 * made. SetData only passes link data on to that link editor. The outer editor hands the same link
 * factory to every language editor it creates.
 */
using System.IO;
using DevExpress.Mvvm;
using Microsoft.Win32;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.IconText.View
{
    /// <summary>
    /// The editor of the IconText content in one language.
    /// </summary>
    internal class IconTextLocalizedNewsContentViewModel : NewsLocalizedContentViewModel<IconTextNewsLocalizedContent>
    {
        /// <summary>
        /// Used in Init to make this language's link editor, and shared with every other language
        /// editor of the same content.
        /// </summary>
        private readonly InternalLinkViewModelFactory factory;

        private FileStorageItem icon;
        private string title;
        private string text;

        public IconTextLocalizedNewsContentViewModel(InternalLinkViewModelFactory factory)
        {
            // A cancelled dialog yields null, so the ?? keeps the current icon instead of clearing
            // it; the setter still runs, with the old value.
            LoadIconCommand = new DelegateCommand(() => Icon = ChooseImage() ?? Icon);
            this.factory = factory;
        }

        /// <summary>
        /// The image; a file chosen by the user is a new one of the storage.
        /// </summary>
        public FileStorageItem Icon
        {
            get => icon;
            set => SetPropertyValue(ref icon, value);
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

        public DelegateCommand LoadIconCommand { get; }

        /// <summary>
        /// An image file the user chooses, as a new file of the storage; null when none is chosen.
        /// </summary>
        private static FileStorageItem ChooseImage()
        {
            var dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp" };
            // ShowDialog returns a nullable bool, so only true counts, and false and null both
            // mean cancel. The whole file is read into memory and named without its folder:
            // C:\img\a.png becomes a.png.
            return dialog.ShowDialog() == true ? new FileStorageItem(Path.GetFileName(dialog.FileName), File.ReadAllBytes(dialog.FileName)) : null;
        }

        /// <summary>
        /// The link is not considered, so a variant with only a link set counts as empty and is
        /// left out of the content and of the at-least-one-language check.
        /// </summary>
        public override bool IsEmpty => Icon == null && string.IsNullOrWhiteSpace(Title) && string.IsNullOrWhiteSpace(Text);

        public override void Init(NewsBean bean, IReadOnlyCollection<InternalLinkType> linkTypes)
        {
            Link = factory.Create(linkTypes);
        }

        public override void SetData(InternalLinksData internalLinksData)
        {
            Link?.SetData(internalLinksData);
        }

        public override void SetLocalizedContent(IconTextNewsLocalizedContent localizedNewsContent)
        {
            Icon = localizedNewsContent.Icon;
            Title = localizedNewsContent.Title;
            Text = localizedNewsContent.Text;
            // Link is set only in Init, so Init must have run before this is called.
            Link.SetLink(localizedNewsContent.Link);
        }

        public override IconTextNewsLocalizedContent GetLocalizedContent()
        {
            // The outer editor sets Language before Init, and its code tags this variant.
            return new IconTextNewsLocalizedContent(Language.Code, Icon, Title, Text, Link.GetLink());
        }
    }

    /// <summary>
    /// The editor of a news record's IconText content, a tab per language.
    /// </summary>
    internal class IconTextNewsContentViewModel : NewsContentViewModel<IconTextLocalizedNewsContentViewModel, IconTextNewsLocalizedContent>
    {
        private readonly InternalLinkViewModelFactory factory;

        public IconTextNewsContentViewModel(InternalLinkViewModelFactory factory)
            : base(NewsContentFormat.IconText, "Icon and text")
        {
            this.factory = factory;
        }

        protected override IconTextLocalizedNewsContentViewModel CreateLocalizedViewModel()
        {
            return new IconTextLocalizedNewsContentViewModel(factory);
        }

        protected override INewsContent<IconTextNewsLocalizedContent> CreateContent(IReadOnlyList<IconTextNewsLocalizedContent> localizedContents)
        {
            return new IconTextNewsContent(localizedContents);
        }
    }
}
