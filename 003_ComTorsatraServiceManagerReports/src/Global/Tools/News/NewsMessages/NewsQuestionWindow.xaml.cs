/*
 * Code-behind of the publish question window: it passes the given PublishNewsQuestionViewModel to
 * the base window constructor and then loads the XAML layout.
 */
using System.Windows.Controls;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.NewsMessages
{
    internal partial class NewsQuestionWindow
    {
        public NewsQuestionWindow(PublishNewsQuestionViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
