using System.Windows;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF
{
    /// <summary>
    /// A window of a long editor: never taller than the screen's work area, so its buttons stay
    /// on the screen; its content scrolls instead.
    /// </summary>
    public class ScreenHeightWindow : BaseWindow
    {
        protected ScreenHeightWindow()
        {
            MaxHeight = SystemParameters.WorkArea.Height;
        }

        protected ScreenHeightWindow(BaseViewModel viewModel)
            : base(viewModel)
        {
            MaxHeight = SystemParameters.WorkArea.Height;
        }
    }
}
