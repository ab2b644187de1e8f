/*
 * Edits one AnimationConfig for the settings form. Init copies the config's enabled flag, file
 * identity and duration in seconds into bindable properties, and Save writes the flag and duration
 * back. Upload and reset change the config's file at once rather than at Save, while download
 * writes the config's current bytes to a chosen zip path. Init must run before any command or
 * Save, since all of them use the stored config.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts.View
{
    public class BustedPlayerAnimationKoTournamentsViewModel : BaseValidateViewModel
    {
        private decimal time;
        private bool enabled;
        private string fileId;
        private string fileName;
        /// <summary>
        /// The config is shared with the caller, not copied, so file changes and Save act on the
        /// instance given to Init.
        /// </summary>
        private AnimationConfig animationConfig;

        public BustedPlayerAnimationKoTournamentsViewModel()
        {
            UploadFileCommand = new DelegateCommand<string>(UploadFile);
            DownloadFileCommand = new DelegateCommand(DownloadFile);
            ResetFileCommand = new DelegateCommand(ResetFile);

            // An instance starts enabled before Init, and Init overwrites the flag.
            Enabled = true;
        }

        public ICommand UploadFileCommand { get; }
        public ICommand DownloadFileCommand { get; }
        public ICommand ResetFileCommand { get; }

        public bool Enabled
        {
            get => enabled;
            set => SetPropertyValue(ref enabled, value);
        }

        public string FileId
        {
            get => fileId;
            private set => SetPropertyValue(ref fileId, value);
        }

        public string FileName
        {
            get => fileName;
            private set => SetPropertyValue(ref fileName, value);
        }

        public decimal Time
        {
            get => time;
            set => SetPropertyValue(ref time, value);
        }

        private void UploadFile(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                return;
            }

            var fileInfo = new FileInfo(filePath);
            // Both divisions are integer, so the size is truncated to whole megabytes: 15,000,000
            // bytes gives 14648 KB, then 14 MB, and is rejected.
            var size = fileInfo.Length / 1024 / 1024;
            if (size > 10)
            {
                MessageHelper.ShowErrorMessage("Animation zip file size must be less or equal 10 megabytes");
                return;
            }

            var fileName = Path.GetFileName(filePath);
            // The whole file is read into memory and is named by its file name alone, without the
            // directory.
            var content = File.ReadAllBytes(filePath);
            var file = new FileStorageItem(fileName, content);

            // The config is updated first; then the bound FileId and FileName are refreshed from
            // the new item.
            animationConfig.SetFile(file);
            SetFile(file);
        }

        private void DownloadFile()
        {
            var saveFileDialog = new SaveFileDialog
            {
                FileName = FileName,
                AddExtension = true,
                DefaultExt = "zip",
                Filter = "Zip (*.zip)|*.zip"
            };

            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            var fileName = saveFileDialog.FileName;
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return;
            }

            // Saves whatever file the config currently holds, whether uploaded or default.
            var bytes = animationConfig.File.Bytes;

            File.WriteAllBytes(fileName, bytes);
        }

        private void ResetFile()
        {
            // The config's File is read back after Reset, so the shown name and id follow whatever
            // Reset restores.
            animationConfig.Reset();
            SetFile(animationConfig.File);
        }

        private void SetFile(FileStorageItem item)
        {
            // A null Id yields a null FileId rather than an exception.
            FileId = item.Id?.ToString();
            FileName = item.Name;
        }

        public void Init(AnimationConfig animationConfig)
        {
            this.animationConfig = animationConfig;
            Enabled = animationConfig.Enabled;
            SetFile(animationConfig.File);
            // The duration is shown in seconds as a decimal; for example, 1500 ms becomes 1.5.
            Time = (decimal) animationConfig.Time.TotalSeconds;
        }

        /// <summary>
        /// Only Enabled and Time are written back, because the commands have already applied any
        /// file changes.
        /// </summary>
        public void Save()
        {
            animationConfig.Enabled = Enabled;
            animationConfig.Time = TimeSpan.FromSeconds((double) Time);
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Only an exact zero for Time is flagged; no other property is checked.
            if (propertyName == nameof(Time) && Time == 0)
            {
                yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
            }
        }
    }
}
