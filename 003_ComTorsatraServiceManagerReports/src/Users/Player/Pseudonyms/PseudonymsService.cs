/*
 * Holds the file-side steps of pseudonym import: picking a folder, checking that a file is a
 * 208-pixel square PNG or JPEG image, and uploading a file's image with its file name, without
 * extension, as the pseudonym. Validation and upload each return a message string, empty or null
 * on success, and PseudonymsViewModel runs one of them per file as its current operation. It also
 * sends the horizon config and exposes the documentation page address for the server.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common;
using DevExpress.XtraEditors.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Pseudonyms
{
    public class PseudonymsService
    {
        private const string PNG = ".PNG";
        private const string JPG = ".JPG";

        private readonly PseudonymsRepository repository;

        public PseudonymsService(IServer server)
        {
            repository = new PseudonymsRepository(server);
            WebDocPageUrl = new WebDocPageUrl(server.Url);
        }

        public WebDocPageUrl WebDocPageUrl { get; }

        public async Task<AsyncCallEventArgs> SendHorizon()
            => await repository.SetPseudonymsConfig(TimeZoneManager.Instance.GetUtcNow());

        public static string SelectFolder()
        {
            var dialog = new FolderBrowserDialog { ShowNewFolderButton = false };
            // A cancelled dialog yields an empty string, which the view model treats as no
            // selection.
            return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : string.Empty;
        }

        /// <summary>
        /// Checks run in this order: existence, the name's extension, the decoded size, then the
        /// decoded format. For example, a 208x208 file named a.jpg that holds PNG data passes,
        /// while a 208x200 one fails with "wrong size".
        /// </summary>
        public static string ValidateFile(string filePath)
        {
            var fileName = Path.GetFileName(filePath);

            if (!File.Exists(filePath))
            {
                return $"'{fileName}' not exist";
            }

            if (!CorrectFileExtension(fileName))
            {
                return $"'{fileName}' wrong format";
            }

            using var bitmap = new Bitmap(filePath);

            if (bitmap.Width != bitmap.Height || bitmap.Width != 208)
            {
                return $"'{fileName}' wrong size";
            }

            var format = bitmap.RawFormat;

            if (!Equals(format, ImageFormat.Jpeg) && !format.Equals(ImageFormat.Png))
            {
                return $"'{fileName}' wrong format";
            }

            return string.Empty;
        }

        /// <summary>
        /// Blocks the calling thread until the upload finishes; in the view model it runs on the
        /// BackgroundWorker thread.
        /// </summary>
        public string SendPseudonym(string filePath)
            => SetPseudonym(filePath).Result;

        private async Task<string> SetPseudonym(string filePath)
        {
            using var bitmap = new Bitmap(filePath);
            var byteArray = ImageUtils.ToByteArray(bitmap, ByteImageConverter.GetImageFormatByPixelFormat(bitmap));
            var result = await repository.SetPseudonym(byteArray, Path.GetFileNameWithoutExtension(filePath));

            // Null means success.
            return result.IsLoaded ? null : "set pseudonym operation is failed";
        }

        private static bool CorrectFileExtension(string filePath)
        {
            var extension = Path.GetExtension(filePath)?.ToUpper();
            return extension == PNG || extension == JPG;
        }
    }
}
