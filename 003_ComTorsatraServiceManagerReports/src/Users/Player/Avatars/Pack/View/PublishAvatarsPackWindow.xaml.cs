/*
 * Window for PublishAvatarsPackViewModel: the view model goes to BaseWindow before the XAML layout
 * is initialized.
 */
using System.CodeDom.Compiler;
using System.Windows;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack.View
{
	internal partial class PublishAvatarsPackWindow : BaseWindow
	{
		public PublishAvatarsPackWindow(PublishAvatarsPackViewModel viewModel) : base(viewModel)
		{
			InitializeComponent();
		}
	}
}
