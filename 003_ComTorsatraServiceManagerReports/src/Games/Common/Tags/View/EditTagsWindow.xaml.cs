using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags.View
{
    /// <summary>
    /// The window of the tags of several table settings.
    /// </summary>
    internal partial class EditTagsWindow : BaseWindow
    {
        public EditTagsWindow(EditTableSettingsTagsViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
