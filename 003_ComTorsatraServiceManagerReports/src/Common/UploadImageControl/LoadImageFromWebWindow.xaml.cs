/*
 * Window that hosts LoadImageFromWebViewModel; the model is passed to the BaseWindow constructor
 * before the XAML is loaded.
 */
using System.Windows;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.UploadImageControl
{
    /// <summary>
    /// Interaction logic for LoadImageFromWebWindow.xaml
    /// </summary>
    public partial class LoadImageFromWebWindow : BaseWindow
    {
        public LoadImageFromWebWindow(LoadImageFromWebViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
