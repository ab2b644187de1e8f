/*
 * Backs an image picker that keeps the picture as encoded bytes. The bytes can come from a file
 * dialog, a web-loading dialog or the clipboard, and the picture can be copied, cleared or
 * exported. Every source goes through ReplaceImage, which sets Image and marks ImageChanged. The
 * Image setter then refreshes the copy, paste and clear commands and raises HasErrors, so
 * validation is shown again. ValidateProperty checks only Image: whether it may be empty, plus the
 * optional byte-length and pixel-size limits.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.UploadImageControl
{
    public class UploadImageViewModel : BaseValidateViewModel
    {
        /// <summary>
        /// Handed unchanged to the web-loading dialog when loading from a URL.
        /// </summary>
        private readonly string serverUrlString;
        private byte[] image;
        /// <summary>
        /// Optional byte limit on Image; when it is null, the length check in ValidateProperty is
        /// skipped.
        /// </summary>
        private long? maxImageLength;
        /// <summary>
        /// Exact pixel size required. An empty Size (0 by 0) turns the check off, and the same
        /// holds for maxSize and minSize.
        /// </summary>
        private Size allowedSize;
        private Size maxSize;
        private readonly Size minSize;
        private Size previewSize;
        private bool clearButtonVisible;
        private bool resetButtonVisible;
        private bool isEnable;

        public UploadImageViewModel(string serverUrlString)
        {
            this.serverUrlString = serverUrlString;
            PreviewSize = previewSize;
            ClearButtonVisible = true;
            ResetButtonVisible = false;
            CanBeEmpty = true;
            IsEnable = true;
            ImageChanged = false;
            LoadFromFileCommand = new DelegateCommand(LoadFromFile);
            LoadFromUrlCommand = new DelegateCommand(LoadFromUrl);
            // Clear is enabled only while the clear button is visible and an image is present. It
            // goes through ReplaceImage, so ImageChanged is set as well.
            ClearCommand = new DelegateCommand(() => ReplaceImage(null), CanDeleteImage);
            // Paste availability follows the clipboard content and is re-queried whenever
            // CanExecuteChanged is raised.
            PasteCommand = new DelegateCommand(PasteImage, ImageClipboard.ContainsImage);
            CopyCommand = new DelegateCommand(CopyImage, HasImage);
            ExportToFileCommand = new DelegateCommand(ExportToFile, HasImage);
        }

        public ICommand LoadFromFileCommand { get; }

        public ICommand LoadFromUrlCommand { get; }
        public DelegateCommand ClearCommand { get; }
        public DelegateCommand CopyCommand { get; }
        public DelegateCommand PasteCommand { get; }
        public DelegateCommand ResetCommand { get; protected set; }
        public DelegateCommand ExportToFileCommand { get; }

        public byte[] Image
        {
            get => image;
            set
            {
                // SetPropertyValue returns false when the new value equals the old one, so the
                // command and error notifications fire only on a real change.
                if (SetPropertyValue(ref image, value))
                {
                    OnImageChanged();
                }
            }
        }

        private void OnImageChanged()
        {
            CopyCommand.RaiseCanExecuteChanged();
            PasteCommand.RaiseCanExecuteChanged();
            ClearCommand.RaiseCanExecuteChanged();
            // Raising HasErrors makes bound views re-read the validation state after the image
            // changes.
            OnPropertyChanged(nameof(HasErrors));
        }

        public Size PreviewSize
        {
            get => previewSize;
            set => SetPropertyValue(ref previewSize, value);
        }

        public Size AllowedSize
        {
            get => allowedSize;
            set => SetPropertyValue(ref allowedSize, value);
        }

        public Size MaxSize
        {
            get => maxSize;
            set => SetPropertyValue(ref maxSize, value);
        }

        public bool ClearButtonVisible
        {
            get => clearButtonVisible;
            set => SetPropertyValue(ref clearButtonVisible, value);
        }

        public bool ResetButtonVisible
        {
            get => resetButtonVisible;
            set => SetPropertyValue(ref resetButtonVisible, value);
        }

        public bool CanBeEmpty { get; set; }

        /// <summary>
        /// Set to true by ReplaceImage and not reset here. It records that a replacement happened,
        /// even one with identical bytes or a clear to null.
        /// </summary>
        public bool ImageChanged { get; private set; }

        public bool IsEnable
        {
            get => isEnable;
            set => SetPropertyValue(ref isEnable, value);
        }

        private void ExportToFile()
        {
            // Decodes the stored bytes and offers a save dialog in the picture's own raw format.
            Image picture = Image.ToImage();
            picture.SaveDialogImage(picture.RawFormat);
        }

        private void LoadFromFile()
        {
            string fileName = ImageUtils.OpenDialogImageFile();
            // A cancelled dialog yields null or empty, which leaves the current image untouched.
            if (string.IsNullOrEmpty(fileName))
                return;
            SetImageFromFile(fileName);
        }

        public void SetImageFromFile(string fileName)
        {
            // The decoded Image is disposed right after it is re-encoded into bytes in its
            // original raw format, so the file is released once the bytes are taken.
            using (Image image = System.Drawing.Image.FromFile(fileName))
                ReplaceImage(image.ToByteArray(image.RawFormat));
        }

        private void LoadFromUrl()
        {
            LoadImageFromWebViewModel viewModel = new LoadImageFromWebViewModel(serverUrlString);
            // The dialog reports its outcome through Saved. Only a true result copies its image
            // in, so a cancelled or failed load changes nothing.
            viewModel.Saved += isLoaded =>
            {
                if (isLoaded)
                    ReplaceImage(viewModel.Image);
            };
            LoadImageFromWebWindow window = new LoadImageFromWebWindow(viewModel);
            window.ShowDialog();
        }

        private bool HasImage()
        {
            return Image != null;
        }

        private void CopyImage()
        {
            if (Image == null)
                return;
            ImageClipboard.SetData(Image);
        }

        private void PasteImage()
        {
            byte[] pastedImage = ImageClipboard.GetData();
            // A null result is ignored and the current image is kept.
            if (pastedImage != null)
                ReplaceImage(pastedImage);
        }

        /// <summary>
        /// Single entry point for every user-driven change; derived view models can override it to
        /// react to replacements.
        /// </summary>
        protected virtual void ReplaceImage(byte[] newImage)
        {
            Image = newImage;
            ImageChanged = true;
        }

        private bool CanDeleteImage()
        {
            // Hiding the clear button also disables clearing, even when an image exists.
            return ClearButtonVisible && Image != null;
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Only the Image property carries rules; every other property yields no errors.
            if (propertyName != nameof(Image))
                yield break;

            if (Image == null)
            {
                // A missing image is an error only when CanBeEmpty is false, and no further checks
                // run on null.
                if (!CanBeEmpty)
                    yield return new ValidationError("Value can't be empty");

                yield break;
            }

            // This is integer division on the long value: a limit of 5000000 bytes prints as 5MB,
            // and 2500000 prints as 2MB.
            if (maxImageLength.HasValue && Image.Length > maxImageLength)
                yield return new ValidationError($"Maximum file size is {maxImageLength / 1000000}MB");

            // The bytes are decoded once and reused for all three pixel checks, and several errors
            // can be returned together.
            Image picture = Image.ToImage();
            if (!allowedSize.IsEmpty && allowedSize != picture.Size)
                yield return new ValidationError($"Image size must be {allowedSize.Width}x{allowedSize.Height} px");

            // Each dimension is checked on its own: with maxSize 800x600, a 900x500 picture fails
            // on width alone.
            if (!maxSize.IsEmpty && (picture.Size.Width > maxSize.Width || picture.Size.Height > maxSize.Height))
            {
                yield return new ValidationError($"Maximum image size is {maxSize.Width}x{maxSize.Height} px");
            }

            if (!minSize.IsEmpty && (picture.Size.Width < minSize.Width || picture.Size.Height < minSize.Height))
            {
                yield return new ValidationError($"Minimum image size is {minSize.Width}x{minSize.Height} px");
            }
        }
    }
}
