/*
 * Drives the pseudonym import window as a two-pass run over every file in a chosen folder: the
 * first Save validates each file with PseudonymsService.ValidateFile, and only when that pass ends
 * without error does the view model switch its operation to PseudonymsService.SendPseudonym, so
 * the next Save uploads them. Both passes share one BackgroundWorker, the files list and the
 * counters, and stop at the first file whose operation returns a message, which is shown through
 * HasError and ErrorText. Picking a new folder or calling Load resets the view model to the
 * validation step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Pseudonyms
{
    public class PseudonymsViewModel : AsyncSaveViewModel, ILoadViewModel
    {
        /// <summary>
        /// The per-file step the worker runs: it returns null or empty for success, otherwise an
        /// error message.
        /// </summary>
        private Func<string, string> operation;

        private readonly PseudonymsService service;
        private readonly BackgroundWorker worker;

        private string folderPath;

        private int progressValue;
        private int processedFileCount;
        private int totalFileCount;

        private string operationName;

        private bool folderSelected;
        private bool processingStarted;
        private bool visibleProcess;
        private bool verificationStarted;
        private bool importStarted;

        /// <summary>
        /// Set by Save from the folder and read by the worker; when FolderPath is empty the
        /// previous list is kept.
        /// </summary>
        private IEnumerable<string> files;
        private string errorText;
        private bool hasError;
        private bool verificationComplete;
        private bool importComplete;
        private bool deleteExisted;

        public PseudonymsViewModel(PseudonymsService service)
        {
            this.service = service;

            SelectFolderCommand = new DelegateCommand(SelectFolderAction);

            // The help link opens a fixed documentation page at the server's WebDocPageUrl.
            OpenDocLinkCommand = new DelegateCommand(() => GetHelpWebPage().Open(service.WebDocPageUrl));

            // One worker serves both passes; only the operation field changes between them.
            worker = new BackgroundWorker { WorkerReportsProgress = true };
            worker.DoWork += DoValidationWork;
            worker.ProgressChanged += WorkerOnProgressChanged;
            worker.RunWorkerCompleted += WorkerOnCompleted;
        }

        public ICommand SelectFolderCommand { get; }

        public ICommand OpenDocLinkCommand { get; }

        public string FolderPath
        {
            get => folderPath;
            set => SetPropertyValue(ref folderPath, value, nameof(FolderPath));
        }

        public int ProgressValue
        {
            get => progressValue;
            set => SetPropertyValue(ref progressValue, value, nameof(ProgressValue));
        }

        public int ProcessedFileCount
        {
            get => processedFileCount;
            set => SetPropertyValue(ref processedFileCount, value, nameof(ProcessedFileCount));
        }

        public int TotalFileCount
        {
            get => totalFileCount;
            set => SetPropertyValue(ref totalFileCount, value, nameof(TotalFileCount));
        }

        public string OperationName
        {
            get => operationName;
            set => SetPropertyValue(ref operationName, value, nameof(OperationName));
        }

        public bool FolderSelected
        {
            get => folderSelected;
            set => SetPropertyValue(ref folderSelected, value, nameof(FolderSelected));
        }

        public bool ProcessingStarted
        {
            get => processingStarted;
            set => SetPropertyValue(ref processingStarted, value, nameof(ProcessingStarted));
        }

        public bool VisibleProcess
        {
            get => visibleProcess;
            set => SetPropertyValue(ref visibleProcess, value, nameof(VisibleProcess));
        }

        public string ErrorText
        {
            get => errorText;
            set => SetPropertyValue(ref errorText, value, nameof(ErrorText));
        }

        public bool HasError
        {
            get => hasError;
            set => SetPropertyValue(ref hasError, value, nameof(HasError));
        }

        public bool VerificationStarted
        {
            get => verificationStarted;
            set => SetPropertyValue(ref verificationStarted, value, nameof(VerificationStarted));
        }

        public bool ImportStarted
        {
            get => importStarted;
            set => SetPropertyValue(ref importStarted, value, nameof(ImportStarted));
        }

        public bool VerificationComplete
        {
            get => verificationComplete;
            set => SetPropertyValue(ref verificationComplete, value, nameof(VerificationComplete));
        }

        public bool ImportComplete
        {
            get => importComplete;
            set => SetPropertyValue(ref importComplete, value, nameof(ImportComplete));
        }

        public bool DeleteExisted
        {
            get => deleteExisted;
            set => SetPropertyValue(ref deleteExisted, value, nameof(DeleteExisted));
        }

        public void Load()
        {
            SetValidateOperation();
        }

        /// <summary>
        /// Each call reloads the file list and resets counters and error state, so a second pass
        /// starts again from zero.
        /// </summary>
        protected override async Task Save()
        {
            if (!string.IsNullOrEmpty(FolderPath))
            {
                files = Directory.GetFiles(FolderPath);
            }

            ProcessedFileCount = 0;
            TotalFileCount = files.Count();

            HasError = false;
            ErrorText = null;

            // Only an import pass with DeleteExisted first sends the current UTC time as the
            // horizon; if that call fails the worker never starts.
            if (ImportStarted && DeleteExisted)
            {
                var result = await service.SendHorizon();

                if (!result.IsLoaded)
                {
                    HasError = true;
                    ErrorText = "failed to delete existed";
                    return;
                }
            }

            ProcessingStarted = true;
            VisibleProcess = true;

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs after the worker ends. An error from the worker or a failing file keeps the current
        /// step, with VisibleProcess left true; a clean validation pass moves to the import step,
        /// and a clean import pass sets ImportComplete.
        /// </summary>
        private void WorkerOnCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ProcessingStarted = false;

            if (e.Error != null)
            {
                HasError = true;
                ErrorText = e.Error.Message;
            }

            if (HasError)
            {
                return;
            }

            if (!importStarted)
            {
                VerificationComplete = true;

                SetImportOperation();
            }
            else
            {
                ImportComplete = true;
            }

            VisibleProcess = false;
        }

        private void WorkerOnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressValue = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs on the worker thread and stops at the first file whose operation returns a message,
        /// leaving the files after it unprocessed.
        /// </summary>
        private void DoValidationWork(object sender, DoWorkEventArgs e)
        {
            foreach (var file in files)
            {
                var result = operation?.Invoke(file);

                if (!string.IsNullOrEmpty(result))
                {
                    HasError = true;
                    ErrorText = result;
                    return;
                }

                // ProcessedFileCount is read before it is incremented, so with 4 files the values
                // reported are 0, 25, 50 and 75.
                ProgressValue = (int)((double)ProcessedFileCount++ / TotalFileCount * 100);
                worker.ReportProgress(ProgressValue);
            }
        }

        /// <summary>
        /// Puts the view model at the start of the validation step; ImportStarted false is what
        /// Save and WorkerOnCompleted use to tell the passes apart.
        /// </summary>
        private void SetValidateOperation()
        {
            OperationName = "Validate";
            operation = PseudonymsService.ValidateFile;

            VerificationStarted = true;
            VerificationComplete = false;
            ImportStarted = false;
            ImportComplete = false;

            VisibleProcess = false;
        }

        /// <summary>
        /// Called only from WorkerOnCompleted after a clean validation pass; ImportStarted true
        /// makes the next Save upload files and, with DeleteExisted, send the horizon first.
        /// </summary>
        private void SetImportOperation()
        {
            OperationName = "Import";
            operation = service.SendPseudonym;

            ImportStarted = true;
            ImportComplete = false;
        }

        /// <summary>
        /// An empty result from the dialog leaves the current folder and step as they are; a new
        /// folder restarts at validation.
        /// </summary>
        private void SelectFolderAction()
        {
            var folderPath = PseudonymsService.SelectFolder();

            if (string.IsNullOrEmpty(folderPath))
            {
                return;
            }

            FolderPath = folderPath;
            FolderSelected = true;
            ProcessingStarted = false;

            SetValidateOperation();
        }

        private static WebDocPage GetHelpWebPage()
            => WebDocPages.DOCS_URL_TOURNEY_ANONYMOUS_START;
    }
}
