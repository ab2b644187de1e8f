using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.Editor
{
    /// <summary>
    /// Shows the message template of the view model passed in; it has no logic of its own.
    /// </summary>
    public partial class MessageTemplateWindow : BaseWindow
    {
        public MessageTemplateWindow(BaseViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
