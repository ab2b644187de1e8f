/*
 * A titled group of property entries in the layout. Its help command is created only when a help
 * page is supplied, and it opens that page against the stored URL.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Helpers;
using DevExpress.Mvvm;


namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Items
{
    public class GroupLayoutItemViewModel : BaseLayoutItemViewModel
    {
        private readonly WebDocPageUrl webDocPageUrl;

        public GroupLayoutItemViewModel(string caption, WebDocPage webDocPage, WebDocPageUrl webDocPageUrl)
        {
            Caption = caption;
            Items = new ObservableCollection<LayoutItemViewModel>();
            WebDocPage = webDocPage;
            this.webDocPageUrl = webDocPageUrl;

            // With no page, OpenHelpCommand stays null; anything bound to it has no command and no
            // help action exists.
            if (webDocPage != null)
            {
                OpenHelpCommand = new DelegateCommand(OpenHelp);
            }
        }

        public ICommand OpenHelpCommand { get; }

        public WebDocPage WebDocPage { get; }

        public ObservableCollection<LayoutItemViewModel> Items { get;  }

        /// <summary>
        /// Runs only through OpenHelpCommand, which exists only when WebDocPage is set, so
        /// WebDocPage is not null here.
        /// </summary>
        private void OpenHelp()
        {
            WebDocPage.Open(webDocPageUrl);
        }
    }
}
