/*
 * Window that hosts an AvatarsPackViewModel: it passes the view model to BaseWindow and then
 * builds its XAML layout.
 */
using System.CodeDom.Compiler;
using System.Windows;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack.View
{
	internal partial class AvatarsPackWindow : BaseWindow
	{
		public AvatarsPackWindow(AvatarsPackViewModel viewModel) : base(viewModel)
		{
			InitializeComponent();
		}

	}
}
