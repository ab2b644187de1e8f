/*
 * Base class shared by the remote and external game editors. It holds the operation type, the game
 * name, a help command and an image upload view model. Subclasses fill fields through SetSettings
 * and use GetImageToSave to send an image only when it was changed.
 */
using System.Drawing;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.UploadImageControl;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.View
{
    internal abstract class GameSettingsViewModel : AsyncSaveViewModel
    {
        private string gameName;

        protected GameSettingsViewModel(OperationType operationType, WebDocPage webDocPage, SessionContext context)
        {
            OperationType = operationType;
            // The help page URL is read from the session context when the command runs. The upload
            // control gets the URL's current value once, at construction.
            OpenHelpCommand = new DelegateCommand(() => webDocPage.Open(context.WebDocPageUrl));
            string webDocPageUrl = context.WebDocPageUrl.Value;
            UploadImageViewModel = new UploadImageViewModel(webDocPageUrl)
            {
                PreviewSize = new Size(152, 102),
                AllowedSize = new Size(304, 204),
                ClearButtonVisible = false
            };
        }

        public ICommand OpenHelpCommand { get; }

        public OperationType OperationType { get; }

        public UploadImageViewModel UploadImageViewModel { get; }

        public string GameName
        {
            get => gameName;
            set => SetPropertyValue(ref gameName, value);
        }

        /// <summary>
        /// isEnableImage decides whether the image can be edited. External games always pass true;
        /// remote games pass true only for casino games.
        /// </summary>
        protected void SetSettings(string gameName, byte[]? image, bool isEnableImage)
        {
            GameName = gameName;
            UploadImageViewModel.Image = image;
            UploadImageViewModel.IsEnable = isEnableImage;
        }

        public byte[]? GetImage() => UploadImageViewModel.Image;

        /// <summary>
        /// Returns null when the image is unchanged, so saves do not resend the stored image.
        /// </summary>
        protected byte[]? GetImageToSave() => UploadImageViewModel.ImageChanged ? UploadImageViewModel.Image : null;
    }
}
