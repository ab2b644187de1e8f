using System.Windows;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using Microsoft.Win32;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.IovationSettings
{
    /// <summary>
    /// The window of the Iovation settings.
    /// </summary>
    internal partial class IovationSettingsWindow : BaseWindow
    {
        public IovationSettingsWindow(IovationSettingsViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }

        private void UploadCertificateButton_OnClick(object sender, RoutedEventArgs e)
        {
            Upload(((IovationSettingsViewModel)DataContext).UploadCertificateCommand);
        }

        private void UploadPrivateKeyButton_OnClick(object sender, RoutedEventArgs e)
        {
            Upload(((IovationSettingsViewModel)DataContext).UploadPrivateKeyCommand);
        }

        /// <summary>
        /// Hands the chosen file's path to the command; nothing when no file is chosen.
        /// </summary>
        private static void Upload(ICommand command)
        {
            var dialog = new OpenFileDialog();
            if (dialog.ShowDialog() == true)
            {
                command.Execute(dialog.FileName);
            }
        }
    }
}
