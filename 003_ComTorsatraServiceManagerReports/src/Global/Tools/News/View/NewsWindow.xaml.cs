/*
 * Window for the news form, which hands its NewsViewModel to the base window before loading the
 * XAML.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.View
{
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

internal partial class NewsWindow : BaseWindow
{
    public NewsWindow(NewsViewModel viewModel)
        : base(viewModel)
    {
        InitializeComponent();
    }
}
}
