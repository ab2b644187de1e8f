/*
 * View model for a dialog that fetches an image from a URL resolved against a server address.
 * PreviewCommand loads the image for display. Save loads it again and reports success only when
 * the load succeeded and returned bytes. Image, Url, IsError and ErrorString are bindable
 * properties raised through SetPropertyValue.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.Utils;
using CSharpFunctionalExtensions;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.UploadImageControl
{
    public class LoadImageFromWebViewModel : AsyncSaveViewModel
    {
        private byte[] image;
        private bool isError;
        private string errorString;
        private readonly Uri serverUri;
        private string url;

        public LoadImageFromWebViewModel(string serverUrlString)
        {
            PreviewCommand = new AsyncCommand(Preview);
            // The Uri constructor throws if serverUrlString is not a valid absolute URI.
            serverUri = new Uri(serverUrlString);
        }

        public ICommand PreviewCommand { get; }

        public byte[] Image
        {
            get => image;
            set => SetPropertyValue(ref image, value);
        }

        public string Url
        {
            get => url;
            set => SetPropertyValue(ref url, value);
        }

        public bool IsError
        {
            get => isError;
            set => SetPropertyValue(ref isError, value);
        }

        public string ErrorString
        {
            get => errorString;
            set => SetPropertyValue(ref errorString, value);
        }

        private async Task Preview()
        {
            // An empty Url only clears the image; IsError and ErrorString keep their previous
            // values.
            if (string.IsNullOrEmpty(Url))
            {
                Image = null;
                return;
            }

            var uri = serverUri.SetServerUriToRelativeUri(Url);
            Result<byte[]> result = await ImageLoader.ImageLoader.LoadImage(uri);
            if (result.IsSuccess)
            {
                // On success ErrorString is left as it was and only IsError is reset.
                IsError = false;
                Image = result.Value;
            }
            else
            {
                Image = null;
                IsError = true;
                ErrorString = result.Error;
            }
        }

        protected override async Task Save()
        {
            // Loads again instead of reusing the previewed bytes, so an Url edited after the last
            // preview is used. OnSave(true) is not called when the load fails or the Url is empty.
            await Preview();
            if ((!IsError) && (Image != null))
            {
                OnSave(true);
            }
        }
    }
}
