using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks.View
{
    /// <summary>
    /// The editor of a message's link: its kind, among those the message allows, and its target
    /// (an address typed, or a game chosen). No kind chosen means no link.
    /// </summary>
    public class InternalLinkViewModel : BaseValidateViewModel
    {
        private InternalLinkType? selectedLinkType;
        private string target;
        private IReadOnlyList<string> games = new string[0];

        public ObservableCollection<InternalLinkType> LinkTypes { get; } = new ObservableCollection<InternalLinkType>();

        public InternalLinkType? SelectedLinkType
        {
            get => selectedLinkType;
            set => SetPropertyValue(ref selectedLinkType, value);
        }

        public string Target
        {
            get => target;
            set => SetPropertyValue(ref target, value);
        }

        /// <summary>
        /// The games a game link may lead to.
        /// </summary>
        public IReadOnlyList<string> Games
        {
            get => games;
            private set => SetPropertyValue(ref games, value);
        }

        public void Init(IEnumerable<InternalLinkType> linkTypes)
        {
            LinkTypes.Clear();
            foreach (var linkType in linkTypes ?? Enumerable.Empty<InternalLinkType>())
            {
                LinkTypes.Add(linkType);
            }
        }

        public void SetData(InternalLinksData data)
        {
            Games = data?.Games ?? new string[0];
        }

        public void SetLink(InternalLink link)
        {
            SelectedLinkType = link?.Type;
            Target = link?.Target;
        }

        /// <summary>
        /// The link entered; null when no kind is chosen.
        /// </summary>
        public InternalLink GetLink()
        {
            return SelectedLinkType == null ? null : new InternalLink(SelectedLinkType.Value, SelectedLinkType == InternalLinkType.Cashier ? null : Target);
        }
    }

    /// <summary>
    /// Makes the link editors of a server's messages; they share the editor's messenger.
    /// </summary>
    public class InternalLinkViewModelFactory
    {
        public InternalLinkViewModelFactory(IServer server, IMessenger messenger)
        {
            Server = server;
            Messenger = messenger;
        }

        public IServer Server { get; }

        public IMessenger Messenger { get; }

        public InternalLinkViewModel Create(IEnumerable<InternalLinkType> linkTypes)
        {
            var viewModel = new InternalLinkViewModel();
            viewModel.Init(linkTypes);
            return viewModel;
        }
    }
}
